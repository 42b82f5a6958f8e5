/*
 * Stores one log entry's type and text, fixed at construction and exposed read-only through
 * ILogItem.
 */
using VALDEZO.Contracts;


namespace VALDEZO.Batch
{
	class LogItem : ILogItem
	{
		private LogItemType logType;
		private string text;

		public LogItem( LogItemType logType, string text)
		{
			this.logType = logType;
			this.text = text;
		}

		public LogItemType LogType
		{
			get
			{
				return this.logType;
			}
		}
		public string Text
		{
			get
			{
				return this.text;
			}
		}
	}
}
