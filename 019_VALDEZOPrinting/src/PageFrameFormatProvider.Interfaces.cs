namespace VALDEZO.Printing
{
	/// <summary>
	/// Provides formatting methods for formula text blocks
	/// </summary>
	internal interface IPageFrameFormatProvider
	{
		#region Provider implementing features

		/// <summary>
		/// Sets the bold format option.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string Bold(string value);

		/// <summary>
		/// Sets the bold and sub-script format option.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string BotAndBold(string value);

		/// <summary>
		/// Sets the underline format option.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string Underline(string value);

		/// <summary>
		/// Sets the italic format option.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string Italic(string value);

		/// <summary>
		/// Sets the sub-script format option.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string Down(string value);

		/// <summary>
		/// Sets the super-script format option.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string Top(string value);

		/// <summary>
		/// Sets the top aligned symbol format options. (Symbols are represented with the text format Symbol in LaTex)
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string TopSymbol(string value);

		/// <summary>
		/// Inserts a horizontal tabulator with the width of one tabValue.
		/// </summary>
		/// <param name="tabValue">Multiplier for the horizontal tabulator width.</param>
		/// <returns>The tabulator flag.</returns>
		string Tab(double tabValue);

		/// <summary>
		/// Sets a tabulator before the formatable value. The width is modified by the value multiplier tabValue.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <param name="tabValue">Multiplier for the horizontal tabulator width.</param>
		/// <returns>The formated string.</returns>
		string Tab(string value, double tabValue);

		/// <summary>
		/// Sets the Symbol format options. (Symbols are represented with the text format Symbol in LaTex)
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <returns>The formated string.</returns>
		string Symbol(string value);

		/// <summary>
		/// The mathematical operation of the <c>Root</c> returns the radical extraction that is represented by <c>value</c> to this operative part <c>e</c>.
		/// </summary>
		/// <param name="value">The radical expression.</param>
		/// <param name="e">The radicant.</param>
		/// <returns>The transformed radical extraction as a formated string..</returns>
		string Root(string value, int e);

		/// <summary>
		/// Sets a variable name with one text format block.
		/// </summary>
		/// <param name="n">The name field.</param>
		/// <param name="i">The identifier field.</param>
		/// <returns>The formated string.</returns>
		string Var(string n, string i);

		/// <summary>
		/// Sets a variable name with two text pormat blocks.
		/// </summary>
		/// <param name="n">The name field.</param>
		/// <param name="t">The second identifier field.</param>
		/// <param name="i">The identifier field.</param>
		/// <returns>The formated string.</returns>
		string Var(string n, string t, string i);

		/// <summary>
		/// Sets a font color to the format text block.
		/// </summary>
		/// <param name="value">The formatable value.</param>
		/// <param name="color">Color flag.</param>
		/// <returns>The formated string.</returns>
		string Color(string value, string color);
		#endregion
	}

	/// <summary>
	/// Provides all the necessary printing methods for a printable subject, like a view.
	/// </summary>
	internal interface IPrintingSubject
	{
		#region Provider implementing features
		/// <summary>
		/// Returns or sets the setting whether the subject is printed in black and white.
		/// </summary>
		bool ColorBlackWhite { get; set; }

		/// <summary>
		/// Returns or sets the setting whether the subject is printed optimized for fax.
		/// </summary>
		bool OptimizedForFax { get; set; }

		/// <summary>
		/// Returns the number of the pages to print of the subject
		/// </summary>
		int PageCount { get; }

		/// <summary>
		/// Draws the <c>IPrintingSubject</c> on the device context, represented by <c>g</c>
		/// </summary>
		/// <param name="g">Graphics contend to draw.</param>
		/// <param name="page">Start page to draw.</param>
		void Draw(System.Drawing.Graphics g, int page);

		#endregion
	}

	/// <summary>
	/// Provides a printable object.
	/// </summary>
	internal interface ISpecificPrintingSubject
	{
		/// <summary>
		/// Prints the header block.
		/// </summary>
		/// <param name="g">Graphics contend to draw.</param>
		/// <param name="page">Start page to draw.</param>
		void printHeader(System.Drawing.Graphics g, int page);

		/// <summary>
		/// Prints the graphic block.
		/// </summary>
		/// <param name="g">Graphics contend to draw.</param>
		/// <param name="page">Start page to draw.</param>
		void printGraphic(System.Drawing.Graphics g, int page);

		/// <summary>
		/// Prints the boundary input block.
		/// </summary>
		/// <param name="g">Graphics contend to draw.</param>
		/// <param name="page">Start page to draw.</param>
		void printInput(System.Drawing.Graphics g, int page);

		/// <summary>
		/// Prints the calculation block.
		/// </summary>
		/// <param name="g">Graphics contend to draw.</param>
		/// <param name="page">Start page to draw.</param>
		void printCalculation(System.Drawing.Graphics g, int page);
	}
}
