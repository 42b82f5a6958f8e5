/*
 * Builds inline markup strings for page-frame text: each method wraps its argument in a tag of the
 * form </TAG/value/>, and the Tab, Var and Root variants combine tags with plain text.
 */
namespace VALDEZO.Printing
{
    internal class PageFrameFormatProvider : IPageFrameFormatProvider
    {
        public string Bold(string value)
        {
            return string.Format("</BOLD/{0}/>", value);
        }

        public string BotAndBold(string value)
        {
            return string.Format("</BOLD+BOT/{0}/>", value);
        }

        public string Underline(string value)
        {
            return string.Format("</UNL/{0}/>", value);
        }

        public string Italic(string value)
        {
            return string.Format("</ITA/{0}/>", value);
        }

        public string Down(string value)
        {
            return string.Format("</BOT/{0}/>", value);
        }

        public string Top(string value)
        {
            return string.Format("</TOP/{0}/>", value);
        }

        public string TopSymbol(string value)
        {
            return string.Format("</TOP+SYM/{0}/>", value);
        }

        public string Tab(double tabValue)
        {
            // The double is formatted with the current culture, so the decimal separator inside
            // the tag follows that culture, e.g. 12.5 can become 12,5.
            return string.Format("</TAB/{0}/>", tabValue);
        }

        public string Tab(string value, double tabValue)
        {
            return Tab(tabValue) + value;
        }

        public string Symbol(string value)
        {
            return string.Format("</SYM/{0}/>", value);
        }

        public string Root(string value, int e)
        {
            // The exponent goes into the opening tag and a fixed E tag closes the root, e.g.
            // Root("x", 3) gives </SQR/3/>x</SQR/E/>.
            return string.Format("</SQR/{0}/>{1}</SQR/E/>", e, value);
        }

        public string Var(string n, string i)
        {
            return n + Down(i);
        }

        public string Var(string n, string t, string i)
        {
            // The upper text comes before the lower index, e.g. Var("a", "2", "i") gives
            // a</TOP/2/></BOT/i/>.
            return n + Top(t) + Down(i);
        }

        public string Color(string value, string color)
        {
            // The colour goes into the opening tag, the value follows, and a bare </COLOR/> closes
            // it.
            return string.Format("</COLOR/{1}/>{0}</COLOR/>", value, color);
        }
    }
}
