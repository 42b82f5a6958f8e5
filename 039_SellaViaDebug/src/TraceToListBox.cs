/*
 * Keeps every traced message in an in-memory list and raises NewTraceItem after each add, on the
 * writing thread. WriteLine stores the message the same way as Write, with no line break or
 * indent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualBasic;

namespace SellaVia.Debug
{
	public class TraceToListBox : TraceListener
	{
		public TraceToListBox() : base()
		{
			_traceList = new List<string>();
			_traceList.Clear();
		}

		internal event EventHandler NewTraceItem;

		private List<string> _traceList;

		public List<string> TraceList
		{
			get
			{
				return _traceList;
			}
		}

		public override void Write(string message)
		{
			_traceList.Add(message);
			OnNewTraceItem();
		}

		public override void WriteLine(string message)
		{
			Write(message);
		}

		protected void OnNewTraceItem()
		{
			// The local copy stays non-null between the check and the call.
			var handler = NewTraceItem;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
