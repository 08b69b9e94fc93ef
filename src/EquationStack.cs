/*
 * Keeps a bounded history of EqParser objects, newest last, and raises CollectionChanged when one
 * is added or the oldest is dropped. Only Add, Count, the index getter and enumeration work; every
 * other list member throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FenvaTra
{
	public class EquationStack : INotifyCollectionChanged, IList<EqParser>
	{
		public const string xmlTag = "eqs";
		public int MaxCount { get; set; }
		public double LastAnswer
    {
      get
      {
        // The newest parser's stored result, or NaN when the history is empty.
        if (m_stack.Count>0)
        {
          return m_stack[m_stack.Count-1].ParserResult;
        }
        if (EqParser.Debug_NaN)
        {
          DebugStuff.MyDebug.DPrint(
            DebugStuff.Global.sprintf(
            "EquationStack returns Nan"));
        }
        return double.NaN;
      }
    }


		public void Add(EqParser equation)
		{
			m_stack.Add(equation);

			// The Add event is raised before trimming, so when the history is full, handlers see
			// Count one above MaxCount.
			if(CollectionChanged!=null)
			{
				CollectionChanged.Invoke(
          this, new NotifyCollectionChangedEventArgs
          (NotifyCollectionChangedAction.Add, equation));
			}

			// Each Add drops at most the oldest entry. With MaxCount 100, the 101st Add removes
			// index 0 and reports a Remove at index 0. Lowering MaxCount shrinks the list by only
			// one per Add.
			if (m_stack.Count>MaxCount)
			{
        EqParser item = m_stack[0];
				m_stack.RemoveAt(0);
				if (CollectionChanged != null)
				{
					CollectionChanged.Invoke(
            this, new NotifyCollectionChangedEventArgs
            (NotifyCollectionChangedAction.Remove, item, 0));
				}
			}
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		List<EqParser> m_stack = new List<EqParser>();

		public EquationStack()
		{
			MaxCount = 100;
		}

		#region IList<EqParser> Members

		public int IndexOf(EqParser item)
		{
			throw new NotSupportedException();
		}

		public void Insert(int index, EqParser item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		public EqParser this[int index]
		{
			// Index 0 is the oldest parser kept.
			get { return m_stack[index]; }
			set { throw new NotSupportedException(); }
		}

		#endregion

		#region ICollection<EqParser> Members

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(EqParser item)
		{
			throw new NotSupportedException();
		}

		public void CopyTo(EqParser[] array, int arrayIndex)
		{
			throw new NotSupportedException();
		}

		public int Count
		{
			get { return m_stack.Count; }
		}

		public bool IsReadOnly
		{
			get { throw new NotSupportedException(); }
		}

		public bool Remove(EqParser item)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<EqParser> Members

		public IEnumerator<EqParser> GetEnumerator()
		{
			return m_stack.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_stack.GetEnumerator();
		}

		#endregion
	}
}
