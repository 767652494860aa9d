using System;
using System.IO;

namespace LZW
{
    public class Codec
    {
		public Codec()
		{
		}

        // upraceni debugu
        public static readonly bool DEBUG =
#if DEBUG
 true;
#else
 false;
#endif

        private static Codec s_Instance = null;

        private Variant eVariantLZW;

        private DictDelegate addword;
        public StreamWriter strWriter;

        /* - - - - - - - - - */

        public Variant VariantLZW
		{
			set { eVariantLZW = value; }
        }

        private int minBitsCount = 8;
        public string FileName = "";

        private void Dispose()
        {
            Dictionary.Release();
        }

        public static Codec GetInstance()
        {
            if (s_Instance == null)
                s_Instance = new Codec();
            return s_Instance;
        }
        public static void Release()
        {
            if (s_Instance != null) s_Instance.Dispose();
        }

        public void Compress()
        {
            #region Vstupni data

            if (!File.Exists(FileName))
            {
                Output.GetInstance().Print("File '" + this.FileName + "' does not exist!");
                return;
            }
            FileInfo f = new FileInfo(FileName);

            Output.GetInstance().Print("File '" + f.Name + "'" + "opened (size: " + f.Length + " bytes)");

            #endregion Vstupni data

            #region Vystupni data

            // vytvoreni souboru
            string fn_out = f.DirectoryName + "\\" + f.Name + "." + eVariantLZW.ToString();

            FileStream fsIN = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            BinaryReader brIN = new BinaryReader(fsIN);

            FileStream fsOUT = new FileStream(fn_out, FileMode.Create, FileAccess.Write);
            BinaryWriter binwriter = new BinaryWriter(fsOUT);

            #endregion Vystupni data

            #region Vlastni komprese

            // Smazani dat ze slovniku
            Dictionary.GetInstance().Prepare();

            TimeSpan lastcompressTime = TimeSpan.MinValue;
            DateTime compTimeStart = DateTime.Now;

            try
            {
                switch (eVariantLZW)
                {
                    case Variant.LZW:
                        CodecLZW(brIN, binwriter);
                        break;
                    case Variant.LZWM:
                    case Variant.LZAP:
                        CodecLZ_WM_AP(brIN, binwriter);
                        break;
                }

                SaveHeader(fsIN, binwriter);

				DateTime compTimeEnd = DateTime.Now;
				lastcompressTime = compTimeEnd.Subtract(compTimeStart);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                // a failed run is not reported as saved, nor timed
                MainForm.GetInstance().CompressionProgress = 0;
                return;
            }
            finally
            {
                fsIN.Close();
                brIN.Close();

                fsOUT.Close();
                binwriter.Close();
            }
            #endregion Vlastni komprese

            #region Konec

            FileInfo f_out = new FileInfo(fn_out);
            // bity na znak
            float bitratio = (8f*f_out.Length/f.Length);

            CompressInfo e = Statistics.GetInstance().GetLastInfo();

            if (e != null)
            {
                e.SetInFileSize(f.Length);
                e.SetOutFileSize(eVariantLZW, f_out.Length);

                e.SetCompressionTime(eVariantLZW, lastcompressTime.TotalSeconds);
            }
            string smart_entire = Dictionary.GetInstance().ResetSmart ? "(Smart): " : "(Entire): ";

            Output.GetInstance().Print(eVariantLZW.ToString());
            Output.GetInstance().Print("File '" + f_out.Name + "' saved (size: " + f_out.Length + " bytes)");
            Output.GetInstance().Print("Bit rate: "+bitratio.ToString("f6"));
            Output.GetInstance().Print("Reset count " + smart_entire+ Dictionary.GetInstance().ResetCount);
            Output.GetInstance().Print("Compression time: " + lastcompressTime.TotalSeconds + " seconds");
            Output.GetInstance().Print("-----------------------------------------------------------------------------------");
            Output.GetInstance().Print("", false);
            MainForm.GetInstance().CompressionProgress = 0;
            #endregion Konec
        }

        private void CodecLZW(BinaryReader br, BinaryWriter bw)
        {
            Dictionary dictionary = Dictionary.GetInstance();
            long flen = br.BaseStream.Length;
            double perc = 100.0/flen;

            // pozice ve slovniku
            int indexInDict = 0;

            int bitsCount = 0;
            byte b = 0;

            // nazev pro debugovaci file
            if (DEBUG)
            {
                string codecName = eVariantLZW.ToString();
                strWriter = new StreamWriter(MainForm.homeDirectory + @"..\..\Testy\_codec" + codecName + ".txt");
            }

            long pos = 0;
            while (pos < flen)
            {
                int depth = (int)Math.Min(Dictionary.Depth + 1, flen - pos);

                byte[] pattern = br.ReadBytes(depth);
                int newBitCount = GetBitsPerWord(dictionary.WordsInDict);
                if (newBitCount == 8) newBitCount = 9;

                indexInDict = dictionary.FindLZW(pattern);

                if (DEBUG) strWriter.WriteLine(newBitCount + " <-> " + indexInDict);

                // nalezene slovo
                Node n = dictionary.GetNode(indexInDict);
                if (n == null)
                {
                    Output.GetInstance().Print("ERROR - Word not found in dictionary.");
                    break;
                }

                pos += n.Depth;
                br.BaseStream.Seek(pos, SeekOrigin.Begin);

                bitsCount += (newBitCount - 8);
                b |= (byte)(indexInDict >> bitsCount);
                bw.Write(b);

                while (bitsCount >= 8)
                {
                    bitsCount -= 8;
                    b = (byte)(indexInDict >> (bitsCount));
                    bw.Write(b);
                }
                b = (byte)(indexInDict);
                b <<= (8 - bitsCount);

                // reset
                if (dictionary.TryReset())
                {
                    if (DEBUG) strWriter.WriteLine("####################");
                }

                // uprava informace o prubehu komprese
                MainForm.GetInstance().CompressionProgress = (int)(br.BaseStream.Position * perc);
			}

            if (bitsCount != 0) bw.Write(b);

            if (DEBUG)
            {
                dictionary.Save();
                strWriter.Close();
                strWriter = null;
            }
        }

		private void CodecLZ_WM_AP(BinaryReader br, BinaryWriter bw)
        {
            Dictionary dictionary = Dictionary.GetInstance();
            
            if (eVariantLZW == Variant.LZWM)
                addword = new DictDelegate(dictionary.AddLongestPrefix);
            else if (eVariantLZW == Variant.LZAP)
                addword = new DictDelegate(dictionary.AddAllPrefixes);
            if (addword == null) return;

            long flen = br.BaseStream.Length;
            double perc = 100.0/flen;

            Node node;
            int length;
            byte[] newWord;

            // pozice ve slovniku
            byte[] lastword = null;
            int indexInDict = 0;

            int bitsCount = 0;
            byte b = 0;

            // nazev pro debugovaci file
            if (DEBUG)
            {
                string codecName = eVariantLZW.ToString();
                strWriter = new StreamWriter(MainForm.homeDirectory + @"..\..\Testy\_codec" + codecName + ".txt");
            }

            long pos = 0;
            while (pos < flen)
            {
                int depth = (int)Math.Min(Dictionary.Depth, flen - pos);

                byte[] pattern = br.ReadBytes(depth);
                int newBitCount = GetBitsPerWord(dictionary.WordsInDict);

                indexInDict = dictionary.FindLongest(pattern, out length);
                node = dictionary.GetNode(indexInDict);
                if (node == null)
                {
                    Output.GetInstance().Print("ERROR - Word not found in dictionary.");
                    break;
                }

                newWord = new byte[node.Depth];
                Array.Copy(pattern, 0, newWord, 0, newWord.Length);

                // LZW_MAXP
                if (lastword != null)
                {
                    byte[] pat = new byte[lastword.Length + newWord.Length];

                    lastword.CopyTo(pat, 0);
                    newWord.CopyTo(pat, lastword.Length);

                    addword(pat);
                }
                
                pos += node.Depth;
                br.BaseStream.Seek(pos, SeekOrigin.Begin);

                bitsCount += (newBitCount - 8);
                b |= (byte)(indexInDict >> bitsCount);
                bw.Write(b);

                while (bitsCount >= 8)
                {
                    bitsCount -= 8;
                    b = (byte)(indexInDict >> (bitsCount));
                    bw.Write(b);
                }
                b = (byte)(indexInDict);
                b <<= (8 - bitsCount);

                // Smazani slovniku
                if (dictionary.TryReset())
                {
                    if (DEBUG) strWriter.WriteLine("####################");
                }

                lastword = newWord;

                // uprava informace o prubehu komprese
                MainForm.GetInstance().CompressionProgress = (int)(br.BaseStream.Position*perc);
			}

            if (bitsCount != 0) bw.Write(b);

            if (DEBUG)
            {
                dictionary.Save();
                strWriter.Close();
                strWriter = null;
            }
        }
        /* - - - - - - - - - - */

        private void SaveHeader (FileStream fs, BinaryWriter bw)
        {
            byte newvalue = (byte)(GetBitsPerWord(Dictionary.GetInstance().DictSize) - 9);
            newvalue |= (byte)(((int)eVariantLZW) << 3);
            newvalue |= (byte)(Dictionary.GetInstance().ResetEnable ? (1 << 5) : 0);
            newvalue |= (byte)(Dictionary.GetInstance().ResetSmart ? (1 << 6) : 0);

            bw.Write(newvalue);
        }

        public void Decompress()
        {
            #region Kontrola
            if (!File.Exists(FileName))
            {
                Output.GetInstance().Print("File '" + FileName + "' does not exist!");
                return;
            }
            if (Path.GetExtension(FileName).ToUpper().IndexOf("LZ") == -1)
            {
                Output.GetInstance().Print("File '" + FileName + "' is invalid.");
                return;
            }
            #endregion Kontrola
            #region Vstupni data
            string s = "\t\t\t\t\t";

            FileInfo f = new FileInfo(FileName);
            Output.GetInstance().Print(s + "File '" + f.Name + "'" + "opened (size: " + f.Length + " bytes)");
            if (f.Length == 0) return;

            #endregion Vstupni data
            #region Vystupni data

            // vytvoreni souboru
            int nameStopIndex = f.Name.LastIndexOf(".");
            string fn_out = f.DirectoryName + "\\" + "dcmp" + "_" + f.Name.Substring(0, nameStopIndex);

            FileStream fsINcode = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            BinaryReader brIN = new BinaryReader(fsINcode);

            FileStream fsOUT = new FileStream(fn_out, FileMode.Create, FileAccess.Write);
            BinaryWriter bwOUT = new BinaryWriter(fsOUT);

            #endregion Vystupni data
            #region Vlastni dekomprese

            // Smazani slovniku
            Dictionary.GetInstance().Prepare();
            TimeSpan decompressTime = TimeSpan.MinValue;
            DateTime decompTimeStart = DateTime.Now;

            try
            {
                LoadHeader(brIN);

                switch (eVariantLZW)
                {
                    case Variant.LZW:
                        DecodecLZW(brIN, bwOUT);
                        break;
                    case Variant.LZWM:
                    case Variant.LZAP:
                        DecodecLZ_WM_AP(brIN, bwOUT);
                        break;
                }
                DateTime decompTimeEnd = DateTime.Now;
				decompressTime = decompTimeEnd.Subtract(decompTimeStart);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                MainForm.GetInstance().CompressionProgress = 0;
                return;
            }
            finally
            {
                fsINcode.Close();
                fsOUT.Close();

                brIN.Close();
                bwOUT.Close();
            }

            #endregion Vlastni dekomprese
            #region Konec

            FileInfo f_out = new FileInfo(fn_out);

            string smart_entire = Dictionary.GetInstance().ResetSmart ? "(Smart): " : "(Entire): ";
            Output.GetInstance().Print(s + eVariantLZW.ToString());
            Output.GetInstance().Print(s + "File '" + f_out.Name + "' saved (size: " + f_out.Length + " bytes)");
            Output.GetInstance().Print(s + "Reset count " + smart_entire + Dictionary.GetInstance().ResetCount);
            Output.GetInstance().Print(s + "Decompression time: " + decompressTime.TotalSeconds + " seconds");
            Output.GetInstance().Print(s + "-----------------------------------------------------------------------------------");
            Output.GetInstance().Print("", false);
            MainForm.GetInstance().CompressionProgress = 0;
            #endregion Konec
        }

        private void LoadHeader(BinaryReader br)
        {
            br.BaseStream.Seek(-1, SeekOrigin.End);
            byte newvalue = br.ReadByte();
            br.BaseStream.Seek(0, SeekOrigin.Begin);

            int dict_bits = (newvalue & 7) + 9;
            Dictionary.GetInstance().DictSize = (int)Math.Pow(2, dict_bits);

            byte varlzw = (byte)((newvalue & ((1 << 4) | ( 1 << 3))) >> 3);
            eVariantLZW = (Variant)varlzw;

            Dictionary.GetInstance().ResetEnable = ((newvalue & (1 << 5)) != 0);
            Dictionary.GetInstance().ResetSmart = ((newvalue & (1 << 6)) != 0);
        }

        private int GetIndex(BinaryReader br, int bitCount, ref int shift)
        {
            int index = 0;
            byte b = br.ReadByte();

            // vyber pouze casti, ktere jsou duleite
            b <<= shift;
			b >>= shift;

            // pocet bitu, ktere potrebuji precist v dalsim bytu
            int mod = bitCount - (8 - shift);

            index = b << mod;
            int bitsShift = 0;

            // v opacnem pripade nac chci ani dalsi byte
            if (mod > 0)
            {
                while (mod > 8)
                {
                    b = br.ReadByte();
                    mod -= 8;
                    index |= (b << mod);

                    if (br.BaseStream.Position == br.BaseStream.Length-1)
                        return index;
                }

                // posledni zbytek
                if (br.BaseStream.Position == br.BaseStream.Length-1)
                    return index;

                b = br.ReadByte();

                bitsShift = 8 - mod;
                index |= (b >> bitsShift);

                if (bitsShift > 0)
                    if (br.BaseStream.Position < br.BaseStream.Length-1)
                        br.BaseStream.Position -= 1;
            }

            shift = (8 - bitsShift)%8;
            return index;
        }

        private void DecodecLZW(BinaryReader br, BinaryWriter bw)
        {
            byte[] previouspattern= null;
            double perc = 100/(double)br.BaseStream.Length;

            Dictionary dictionary = Dictionary.GetInstance();
            if (DEBUG) strWriter = new StreamWriter(MainForm.homeDirectory + @"..\..\Testy\_decodecLZW.txt");

            int shift = 0;
            long testCount = br.BaseStream.Length-1;
            while (br.BaseStream.Position < testCount)
            {
                // spravne zjisteni pocctu bitu pro aktualni index
                // kvuli rozdilnosti v indexech na strane enkodovani a dekodovani
                int bitCount = (!dictionary.ResetEnable && (dictionary.WordsInDict + 2 >= dictionary.DictSize)) ?
                    GetBitsPerWord(dictionary.WordsInDict) : dictionary.GetBitCount();

                int index = GetIndex(br, bitCount, ref shift);

                byte[] foundpattern = 
                    dictionary.GetWord(index);

                if (previouspattern != null)
                {
                    byte[] newpattern = new byte[previouspattern.Length + 1];
                    previouspattern.CopyTo(newpattern, 0);

                    if (foundpattern != null)
                    {
                        newpattern[newpattern.Length - 1] = foundpattern[0];
                        dictionary.FindLZW(newpattern);
                    }
                    else
                    {
                        newpattern[newpattern.Length - 1] = previouspattern[0];
                        dictionary.FindLZW(newpattern);
                        foundpattern = newpattern;
                    }

                    if (dictionary.TryReset() && DEBUG)
                        strWriter.WriteLine("####################");
                }

                bw.Write(foundpattern);
                previouspattern = foundpattern;

                // uprava informace o prubehu dekomprese
                MainForm.GetInstance().CompressionProgress = (int)(br.BaseStream.Position * perc);
            }

            if (DEBUG)
            {
                dictionary.Save();
                strWriter.Close();
                strWriter = null;
            }
        }

        private void DecodecLZ_WM_AP(BinaryReader br, BinaryWriter bw)
        {
            byte[] previouspattern= null;
            double perc = 100.0/(br.BaseStream.Length - 1);

            Dictionary dictionary = Dictionary.GetInstance();
            if (eVariantLZW == Variant.LZWM)
            {
                addword = new DictDelegate(dictionary.AddLongestPrefix);
                if (DEBUG) strWriter = new StreamWriter(MainForm.homeDirectory + @"..\..\Testy\_decodecLZWM.txt");
            }
            else if (eVariantLZW == Variant.LZAP)
            {
                addword = new DictDelegate(dictionary.AddAllPrefixes);
                if (DEBUG) strWriter = new StreamWriter(MainForm.homeDirectory + @"..\..\Testy\_decodecLZAP.txt");
            }
            if (addword == null) return;

            int shift = 0;
            long testCount = br.BaseStream.Length-1;
            while (br.BaseStream.Position < testCount)
            {
                int bitCount = GetBitsPerWord(dictionary.WordsInDict);

                int index = GetIndex(br, bitCount, ref shift);
                byte[] foundpattern = dictionary.GetWord(index);

                if (previouspattern != null)
                {
                    // nasel nejake opakovani
                    if (foundpattern != null)
                    {
                        byte[] newpattern = new byte[previouspattern.Length + foundpattern.Length];
						previouspattern.CopyTo(newpattern, 0);
                        foundpattern.CopyTo(newpattern, previouspattern.Length);
                        addword(newpattern);
                    }
                    else // nejsou zadne opakovani
                    {
                        byte[] newpattern = new byte[2*previouspattern.Length];
                        previouspattern.CopyTo(newpattern, 0);
                        previouspattern.CopyTo(newpattern, previouspattern.Length);

                        int len;
                        dictionary.FindLongest(newpattern, out len);

                        byte[] newpattern2 = new byte[previouspattern.Length + len];
                        previouspattern.CopyTo(newpattern2, 0);
                        Array.Copy(newpattern, 0, newpattern2, previouspattern.Length, len);
                        newpattern = newpattern2;

                        addword(newpattern);
                        foundpattern = newpattern;
                    }
                }

                if (dictionary.TryReset() && DEBUG)
                    strWriter.WriteLine("####################");

                bw.Write(foundpattern);
                previouspattern = foundpattern;

                // uprava informace o prubehu dekomprese
                MainForm.GetInstance().CompressionProgress = (int)(br.BaseStream.Position * perc);
            }

            if (DEBUG)
            {
                dictionary.Save();
                strWriter.Close();
                strWriter = null;
            }
        }
        /* - - - - - - - - - - */

        private string GetBinary(int i)
        {
            string s = "";
            while (i > 0)
            {
                s = (i % 2) + s;
                i >>= 1;
                if (s.Length % 8 == 0)
                   s = " " + s;
            }
            while (s.Length < minBitsCount) s = "0" + s;
            return s;
        }
        private string ToBinary(byte b)
        {
            string s = "";
            byte b2 = b;
            while (b > 0)
            {
                s = "" + (b % 2) + s;
                b >>= 1;
            }
            while (s.Length < 8) s = "0" + s;
            return b2.ToString("D3") + " - " + s;
        }
        private string GetString(System.Collections.BitArray bits, int index, int numBits)
        {
            string s = "";
            for (int i = index + numBits, j = index; j < i && j < bits.Count; j++)
            {
                if (bits[j]) s += "1"; else s += "0";
            }
            return s;
        }

        private int GetBitsPerWord(int indexCount)
        {
            int needbits = 8;
            int val = 256;
            while (val < indexCount)
            {
                val <<= 1;
                needbits++;
            }
            if (needbits == 8) needbits = 9;
            return needbits;
        }
    }

    // * * * * * * * * *
    public class DictElement
    {
        public ulong visitCount;
        public int index;
    }
    public class DictComparer : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(object elem1, object elem2)
        {
            if (((DictElement)elem1).visitCount >= ((DictElement)elem2).visitCount) return 1;
            return -1;
        }
    }

    // * - - - - - - - *
    public class Dictionary
    {
        /** singleton **/
        private static Dictionary s_Instance = null;

        /// <summary>
        /// maximalni index = 65 535
        /// </summary>
        public static readonly int MAX_DICTIONARY_SIZE = 65536;
        /// <summary>
        /// maximalni pocet bitu na jeden index = 16
        /// </summary>
        public static readonly int MAX_BITS_PER_INDEX = 16;
        public static readonly int INIT_SIZE = 256;
        /// <summary>
        /// hloubka slovniku
        /// </summary>
        private static int dictionaryDepth = 1;

        public static int Depth
        {
            get { return dictionaryDepth; }
            set { if (value > dictionaryDepth) dictionaryDepth = value; }
        }


        /// <summary>
        /// Velikost slovniku
        /// </summary>
        private int dictSize = MAX_DICTIONARY_SIZE;
        public int DictSize
        {
            get { return dictSize; }
            // rounded up to the power of two that the file's header records, 512 to 65536
            set
            {
                dictSize = 2 * INIT_SIZE;
                while (dictSize < Math.Min(value, MAX_DICTIONARY_SIZE)) dictSize <<= 1;
            }
        }

        private Node[] nodes;
        public bool ResetSmart = true;
        public bool ResetEnable;
        public int ResetCount = 0;
        public int WordsInDict = 0;

        private int[] nodeID = new int[MAX_DICTIONARY_SIZE];
        private DictComparer dictComparer = new DictComparer();
        private System.Collections.ArrayList copyNodes =
            new System.Collections.ArrayList(MAX_DICTIONARY_SIZE-INIT_SIZE);

        public bool IsFull
        {
            get { return WordsInDict >= dictSize; }
        }

        private Dictionary()
        {
            nodes = new Node[MAX_DICTIONARY_SIZE];
            for (int i = 0; i < MAX_DICTIONARY_SIZE; i++)
            {
                nodes[i] = new Node(i);
            }

            for (int i = INIT_SIZE; i < MAX_DICTIONARY_SIZE; i++)
            {
                copyNodes.Add(new DictElement());
                nodeID[i] = -1;
            }

            for (int i = 0; i < INIT_SIZE; ++i)
            {
                nodes[i].Letter = (byte)i;
                nodes[i].Depth = 1;
            }
            WordsInDict = INIT_SIZE;
        }

        public static Dictionary GetInstance()
        {
            if (s_Instance == null)
                s_Instance = new Dictionary();
            return s_Instance;
        }
        public static void Release()
        {
            if (s_Instance != null) s_Instance = null;
        }

        public void Prepare()
        {
            for (int i = 0; i < dictSize; ++i)
                nodes[i].ClearReferences();
            WordsInDict = INIT_SIZE;
            dictionaryDepth = 1;
            ResetCount = 0;
        }
        public bool TryReset()
        {
            if (IsFull && ResetEnable)
            {
                if (Codec.DEBUG) Save();
                Reset();
                return true;
            }
            return false;
        }
        private void Reset()
        {
            if (ResetSmart)
                SmartReset();
            else
            {
                for (int i = 0; i < INIT_SIZE; i++)
                    nodes[i].Clear();
                WordsInDict = INIT_SIZE;
                dictionaryDepth = 1;
            }
            if (strWriter != null) strWriter.WriteLine("------------------RESET------------------");
            ResetCount++;
        }

        private void SmartReset()
        {
            int ii = 0;
            for (int i = INIT_SIZE; i < this.DictSize; ++i, ++ii)
            {
                DictElement elem = (DictElement)copyNodes[ii];
                elem.visitCount = nodes[i].VisitCount;
                elem.index = nodes[i].WordIndex;
            }

            copyNodes.Sort(0, ii, dictComparer);

            int remove = (int)(0.20 * ii);
            ulong threshold = ((DictElement)copyNodes[remove-1]).visitCount;

            remove = 0;
            foreach (DictElement e in copyNodes)
            {
                if (e.visitCount > threshold) break;
                remove++;

                nodes[e.index].ClearReferences();
                nodes[e.index].Depth = 0;
            }

            /// and repack free space at the end of array
            int l = INIT_SIZE, r = dictSize - 1;
            for (; l < dictSize && nodes[l].Used; ++l)
            {
                ;
            }

            for (; r >= INIT_SIZE && !nodes[r].Used; --r)
            {
                ;
            }

            int lowBound = l, highBound = r;
            bool ordered = l <= r;
            while (ordered ? l < r : (l < highBound && r >= highBound))
            {
                Node n = nodes[l];
                nodes[l] = nodes[r];
                nodes[r] = n;
                n = null;

                nodes[l].AfterSwapForPopular(nodes[r]);

                for (; l < highBound && nodes[l].Used; ++l)
                {
                    ;
                }
                for (; r >= lowBound && !nodes[r].Used; --r)
                {
                    ;
                }
            }


            for (int i = INIT_SIZE; i < dictSize - remove; ++i)
            {
                nodes[i].AssertChildren(true);
            }

            int left = dictSize - remove;
            dictionaryDepth = 1;
            /// setup word indices
            for (int i = INIT_SIZE; i < dictSize; ++i)
            {
                nodes[i].WordIndex = i;
                nodes[i].VisitCount = 0;

                Depth = nodes[i].Depth;
            }
            WordsInDict = left;
        }

        /// <summary>
        /// Vyhleda pattern a vraci index
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public int FindLZW(byte[] pattern)
        {
            if (pattern == null) return -1;
            
            Node found = nodes[pattern[0]];
            return found.FindAndAddWord(pattern, 1);
		}

        public int FindLongest(byte[] pattern, out int length)
        {
            if (pattern == null)
            {
                length = -1;
                return -1;
            }
            
            Node found = nodes[pattern[0]];
            return found.FindLongest(pattern, 1, out length);
        }

        /// <summary>
        /// Vyhleda slovo a prida do slovniku vsechny jeho prefixy
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
		public int AddAllPrefixes(byte[] pattern)
        {
            if (pattern == null) return -1;

            Node found = nodes[pattern[0]];
            // index nalezeneho slova
            int length;
            int index = found.FindLongest(pattern, 0, out length);

            Node N = this.GetNode(index);
            if (N != null)
                N.AddAllPrefixes(pattern, N.Depth);

            return index;
        }

        /// <summary>
        /// Vyhleda slovo a prida do slovniku jeho nejdelsi prefix
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public int AddLongestPrefix(byte[] pattern)
        {
            if (pattern == null) return -1;

            Node found = nodes[pattern[0]];
            int length;
            int index = found.FindLongest(pattern, 0, out length);

            Node N = this.GetNode(index);
            if (N != null)
                N.AddLongPrefix(pattern, N.Depth);

            return index;
        }

        public bool InsertNodeInEmptySlot(Node newNode)
        {
            // mam sloty jeste na
            if (WordsInDict >= dictSize) return false;

            // index zapisu do slovniku
            newNode.WordIndex = nodes[WordsInDict].WordIndex;
            nodes[WordsInDict++] = newNode;
            return true;
        }

        public Node GetNewNode()
        {
            // mam sloty jeste na
            if (WordsInDict >= dictSize) return null;
            return nodes[WordsInDict++];
        }

        public Node GetNode(int index)
        {
            // neni to platny node
            if (!nodes[index].Used) return null;

            return nodes[index];
        }
        public byte[] GetWord (int index)
        {
            if (index >= WordsInDict) return null;
            return nodes[index].GetWord();
        }
        public int GetBitCount()
        {
            int c = WordsInDict;
            int needbits = 9;
            if (c < 512) needbits = 9;
            else if (c < 1024) needbits = 10;
            else if (c < 2048) needbits = 11;
            else if (c < 4096) needbits = 12;
            else if (c < 8192) needbits = 13;
            else if (c < 16384) needbits = 14;
            else if (c < 32768) needbits = 15;
            else if (c < 65536) needbits = 16;

            // pro dictionary size = dict count + 1
            if (c == dictSize - 1) needbits = 9;

            return needbits;
        }

        public static StreamWriter strWriter = null;

        public void Save()
        {
            StreamWriter sw = Codec.GetInstance().strWriter;
            if (sw == null) return;

            int par = 0;
            for (int i = INIT_SIZE; i < WordsInDict; i++)
            {
                par = (nodes[i].Parent != null)? nodes[i].Parent.WordIndex : -1;
                sw.WriteLine(nodes[i].WordIndex.ToString("D3") + " - " + par.ToString("D3") + " + " + (char)nodes[i].Letter);
            }
        }
    }
}
