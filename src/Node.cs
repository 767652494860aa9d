/*
 * One node of a byte trie, in which the path from the root spells a phrase, Depth is its length
 * and a non-negative WordIndex marks a dictionary phrase. Lookup and insertion walk the children
 * by letter from a given start offset. New phrase nodes come from
 * Dictionary.GetInstance().GetNewNode(), and insertion stops quietly when that returns null,
 * recording the reached depth in the static Dictionary.Depth. Every non-root node passed during a
 * walk has its VisitCount raised. The reference-update methods keep parent and child links
 * consistent when the dictionary reuses or swaps nodes.
 */
using System.Collections;

namespace LZW
{
	/// <summary>
	/// Summary description for Node.
	/// </summary>
	public class Node
	{
		public int WordIndex;
		public int Depth;
		public Node Parent = null;
		public byte Letter;
		private ArrayList childs = new ArrayList();
		public ulong VisitCount = 0;

		public Node(int wordIndex)
		{
			WordIndex = wordIndex;
		}

		public bool Used
		{
			get
			{
				return Depth > 0;
			}
		}

		public bool IsPhrase
		{
			get
			{
				return (WordIndex>=0);
			}
		}

		/// <summary>
		/// Follows word from offset depth, and at the first letter with no child it attaches one
		/// new node for that letter and returns the index of the matched prefix. E.g. with only a
		/// below the root, "ab" adds node ab and returns the WordIndex of a.
		/// </summary>
		public int FindAndAddWord(byte[] word, int depth)
		{
			if (Parent!=null)
			{
				VisitCount++;
			}

			if (depth == word.Length)
			{
				return WordIndex;
			}

			Node child = GetChild(word[depth]);
			if (child == null)
			{
				Node nd = Dictionary.GetInstance().GetNewNode();

				if (nd!=null)
				{
					nd.Clear();
					nd.Parent = this;

					nd.Letter = word[depth];
					nd.Depth = this.Depth + 1;

					childs.Add(nd);
					Dictionary.Depth = nd.Depth;
				}
				return WordIndex;
			}

			return child.FindAndAddWord(word, depth+1);
		}


		/// <summary>
		/// Returns the deepest phrase on the word's path, with its Depth in length. The walk starts
		/// from this node, so when no phrase lies below it, this node's own WordIndex and Depth are
		/// returned.
		/// </summary>
		public int FindLongest(byte[] word, int depth, out int length)
		{
			int lastWordIndex = -1;
			Node parentWithPhrase = this;
			Node parent = this;
			Node child;

			for (int i=depth; i<word.Length; i++)
			{
				if (parent.Parent!=null)
				{
					parent.VisitCount++;
				}

				child = parent.GetChild(word[i]);
				if (child==null)
				{
					length = i;
					lastWordIndex = parent.WordIndex;
					break;
				}

				parent = child;
				if (parent.IsPhrase)
				{
					parentWithPhrase = parent;
				}
			}

			if (parentWithPhrase!=null)
			{
				lastWordIndex = parentWithPhrase.WordIndex;
				length = parentWithPhrase.Depth;
			}
			else
			{
				lastWordIndex = length = -1;
			}
			
			return lastWordIndex;
		}
		public void AddAllPrefixes(byte[] word, int depth)
		{
			if (Dictionary.GetInstance().IsFull)
				return;

			Node parent = this;
			Node child;
			byte b;
			int len = word.Length;
			for (int i=depth; i<len; i++)
			{
				if (parent.Parent!=null)
				{
					parent.VisitCount++;
				}

				b = word[i];
				child = parent.GetChild(b);
				if (child == null)
				{
					// add new node
					child = Dictionary.GetInstance().GetNewNode();
					if (child == null)
					{
					   break;
					}
					child.Clear();
					child.Parent = parent;
					child.Letter = b;
					child.Depth = parent.Depth + 1;

					parent.childs.Add(child);
				}

				parent = child;
			} 

			Dictionary.Depth = parent.Depth;
		}

		/// <summary>
		/// Missing intermediate letters get detached nodes with WordIndex -1, and only the last
		/// letter takes a dictionary node. An existing last node that is not a phrase is given a
		/// slot by InsertNodeInEmptySlot instead.
		/// </summary>
		public void AddLongPrefix(byte[] word, int depth)
		{
			if (Dictionary.GetInstance().IsFull)
				return;

			Node parent = this;
			Node child;
			byte b;
			int len = word.Length;
			int lenm = len - 1;
            for (int i=depth; i<len; i++)
			{
				if (parent.Parent!=null)
				{
					parent.VisitCount++;
				}

				b = word[i];
				child = parent.GetChild(b);
				if (child == null)
				{
//					if lacks
					if (i == lenm)
					{
						child = Dictionary.GetInstance().GetNewNode();
					}
					else
					{
						child = new Node(-1);
					}
					if (child == null)
					{
						break;
					}
					child.Clear();
					child.Parent = parent;
					child.Letter = b;
					child.Depth = parent.Depth + 1;

					Dictionary.Depth = child.Depth;
					parent.childs.Add(child);
				}
				else
				{
					if ( (i==lenm) && !child.IsPhrase )
					{
						Dictionary.GetInstance().InsertNodeInEmptySlot(child);
					}
				}
				parent = child;
			} 

			if (parent.IsPhrase)
			{ Dictionary.Depth = parent.Depth; }

		}

		//-----------------------------------------------------------
		private Node GetChild(byte b)
		{
			foreach (Node node in childs)
			{
				if (node.Letter == b)
				{
					return node;
				}
			}
			return null;
		}

		//-----------------------------------------------------------
		public byte[] GetWord()
		{
			byte[] word = new byte[Depth];

			int index = Depth - 1;
			word[index] = Letter;

			for (Node P=Parent; P!=null; P=P.Parent)
			{
				word[--index] = P.Letter;
			}

			return word;
		}

		/// <summary>
		/// Resets only the children and the count, so callers set Parent, Letter and Depth
		/// afterwards.
		/// </summary>
		public void Clear()
		{
			childs.Clear();
			VisitCount = 0;
		}

		public void RefreshChild(Node subNode)
		{
			{
				childs.Add(subNode);
			}
		}

		public void AssertChildren(bool b)
		{
			foreach (object o in childs)
			{
				Node node = (Node)o;
			}
		}



		/// <summary>
		/// Unlinks the node from its parent's list and orphans its children so the node can be
		/// reused.
		/// </summary>
		public void ClearReferences()
		{
			if (Parent != null)
			{
				Parent.UpdateChild(null, this);
				Parent = null;
			}

			VisitCount = 0;
			foreach (Node node in childs)
			{
				node.Parent = null;
			}

			childs.Clear();
		}

		public void AfterSwapForPopular(Node other)
		{
			Parent.UpdateChild(this, other);

			// change children
			foreach (Node node in childs)
			{
				node.Parent = this;
			}
		}

		public void AfterSwapForLooser(Node other)
		{
			if (Parent != null)
			{
				Parent.UpdateChild(null, other);
			}

			foreach (object o in childs)
			{
				Node node = (Node)o;
			}
		}


		/// <summary>
		/// Swaps find for subNode in place, or removes find when subNode is null, and returns false
		/// when find is not a child.
		/// </summary>
		public bool UpdateChild(Node subNode, Node find)
		{
			int index = childs.IndexOf(find);
			if (index == -1)
			{
				return false;
			}
			if (subNode!=null)
				childs[index] = subNode;
			else
				childs.RemoveAt(index);
			return true;
		}

		//-------------------------
		public int GetChildrenCount()
		{
			return childs.Count;
		}
	}
}
