/*
 * Flags marking the framed sides of a table cell; sides combine by bitwise OR, so left|top is 5.
 */
using System;

namespace VALDEZO.Printing.TableCells
{
	[FlagsAttribute()]
	internal enum EFrameCell
	{
		none = 0,
		left = 1,
		right = 2,
		top = 4,
		bottom = 8
	}
}
