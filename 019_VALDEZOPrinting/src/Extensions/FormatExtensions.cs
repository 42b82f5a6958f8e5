namespace VALDEZO.Printing.Extensions
{
   public static class FormatExtensions
   {
      public static string ToBold(this string value)
      {         
         return string.Format("</BOLD/{0}/>", value);
      }

      public static string ToUnderline(this string value)
      {
         return string.Format("</UNL/{0}/>", value);
      }

      public static string ToItalic(this string value)
      {
         return string.Format("</ITA/{0}/>", value);
      }

      public static string ToDown(this string value)
      {
         return string.Format("</BOT/{0}/>", value);
      }

      public static string ToTop(this string value)
      {
         return string.Format("</TOP/{0}/>", value);
      }

      public static string ToTab(this double tabValue)
      {
         return string.Format("</TAB/{0}/>", tabValue);
      }

      /// <summary>
      /// Puts the tab tag in front of the text instead of around it, so "x".ToTab(100) gives
      /// &lt;/TAB/100/&gt;x.
      /// </summary>
      public static string ToTab(this string value, double tabValue)
      {
         return tabValue.ToTab() + value;
      }

   public static string ToSymbol(this string value)
   {
      return string.Format("</SYM/{0}/>", value);
   }

      /// <summary>
      /// The exponent goes into the opening tag, the radicand follows it, and the fixed E tag
      /// closes the root: "x".ToRoot(3) gives &lt;/SQR/3/&gt;x&lt;/SQR/E/&gt;.
      /// </summary>
      public static string ToRoot(this string value, int e)
      {
         return string.Format("</SQR/{0}/>{1}</SQR/E/>", e, value);
      }

      public static string ToVar(this string n, string i)
      {
         return n + ToDown(i);
      }

      /// <summary>
      /// Unlike the single-tag wrappers, the color name sits in the opening tag and the text sits
      /// between that tag and a separate closing tag.
      /// </summary>
      public static string WithColor(this string value, string color)
      {
         return string.Format("</COLOR/{1}/>{0}</COLOR/>", value, color);
      }
   }
}
