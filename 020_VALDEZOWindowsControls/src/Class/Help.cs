/*
 * Connects the WPF Help command to a help file opened through the Windows Forms help API, for
 * every FrameworkElement. The static constructor registers one class-level command binding.
 * Executed first checks the command parameter for the Search, Index and Content views. Otherwise
 * it reads the Keyword attached property from the original source, then from the sender's visual
 * ancestors, and opens that topic or keyword. Show opens a topic by ID without going through the
 * command.
 */
namespace VALDEZO.Windows.Controls.Class
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    static class Help
    {
        /// <summary>
        /// A static constructor runs once, just before any member of Help is first used, such as
        /// Keyword being set in markup; the class binding does not exist until then.
        /// </summary>
        static Help()
        {
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(
                        ApplicationCommands.Help,
                        Executed,
                        CanExecute));
        }

        /// <summary>
        /// FindFilename always returns at least the "Help\" suffix plus the resource name, so the
        /// command is enabled whenever the sender is a FrameworkElement.
        /// </summary>
        private static void CanExecute(object sender,
                                CanExecuteRoutedEventArgs args)
        {
            var fe = sender as FrameworkElement;
            if (fe != null && !String.IsNullOrEmpty(FindFilename(fe)))
            {
                args.CanExecute = true;
            }
        }

        private static void Executed(object sender,
                                ExecutedRoutedEventArgs args)
        {

            // OriginalSource is the element the command started from; its own Keyword is preferred
            // over any keyword found on the sender's ancestors.
            var target = args.OriginalSource as DependencyObject;

            String para = String.Empty;

            if (args.Parameter != null)
            {
                para = args.Parameter.ToString();
            }

            // These three parameter values each open the file at a fixed view and return, skipping
            // the keyword lookup; any other value, or none, falls through to it.
            switch (para)
            {
                case "Search":
                    System.Windows.Forms.Help.ShowHelp(
                        new System.Windows.Forms.Control(), FindFilename(target), System.Windows.Forms.HelpNavigator.Find, "");
                    return;
                case "Index":
                    System.Windows.Forms.Help.ShowHelp(
                        new System.Windows.Forms.Control(), FindFilename(target), System.Windows.Forms.HelpNavigator.Index);
                    return;
                case "Content":
                    System.Windows.Forms.Help.ShowHelp(
                        new System.Windows.Forms.Control(), FindFilename(target), System.Windows.Forms.HelpNavigator.TableOfContents);
                    return;
                default: break;
            }

            // GetKeyword returns null when the property was never set, and only then are the
            // ancestors searched; an explicit empty string stops the search and opens the file
            // without a topic.
            String keyword = GetKeyword(target);
            if (keyword == null)
            {
                keyword = FindKeyword(sender as DependencyObject);
            }
            
            if (!String.IsNullOrEmpty(keyword))
            {
                int ID;

                // A keyword that parses as an integer is used as a topic ID, so "1040" opens topic
                // 1040 with the TopicId navigator.
                if (Int32.TryParse(keyword, out ID))
                {
                    System.Windows.Forms.Help.ShowHelp(
                        new System.Windows.Forms.Control(), FindFilename(null), System.Windows.Forms.HelpNavigator.TopicId, ID.ToString());
                }
                else
                {
                    // A non-numeric keyword is passed to the keyword overload of ShowHelp.
                    System.Windows.Forms.Help.ShowHelp(
                        new System.Windows.Forms.Control(), FindFilename(target), keyword);
                }
            }
            else
            {
                // No keyword anywhere up the tree: the file opens at its default page.
                System.Windows.Forms.Help.ShowHelp(
                    new System.Windows.Forms.Control(),
                    FindFilename(target));
            }
        }

        /// <summary>
        /// Recursively climbs the visual tree, beginning at the parent of sender, not at sender
        /// itself, and returns the first Keyword that is set.
        /// </summary>
        private static String FindKeyword(DependencyObject sender)
        {
            if (sender != null)
            {
                var parent = VisualTreeHelper.GetParent(sender);
                if (parent != null)
                {
                    String keyword = GetKeyword(parent);
                    if (keyword == null)
                    {
                        return FindKeyword(parent);
                    }
                    return keyword;
                }
            }
            // Reaching the root without a keyword gives String.Empty, which Executed treats the
            // same as no keyword.
            return String.Empty;
        }

        /// <summary>
        /// Builds the path from the application startup directory, a "Help" subfolder and the file
        /// name in the HelpFile resource, e.g. "C:\App" becomes "C:\App\Help\" plus that name. The
        /// sender argument does not change the result.
        /// </summary>
        private static String FindFilename(DependencyObject sender)
        {
            String filename = String.Empty;

            filename = System.Windows.Forms.Application.StartupPath.Trim();

            // Adds a separator only when the startup path does not already end in one, so the path
            // never contains a doubled backslash.
            if (filename[filename.Length - 1] != '\\')
            {
                filename += "\\";
            }
            filename += "Help\\" + Properties.Resources.HelpFile;
            return filename;
        }

        /// <summary>
        /// Attached property with get and set accessors below; nothing in this class reads it when
        /// building the help path.
        /// </summary>
        public static readonly DependencyProperty FilenameProperty =
                                DependencyProperty.RegisterAttached(
                                                                        "Filename",
                                                                        typeof(String),
                                                                        typeof(Help));

        /// <summary>
        /// Attached Keyword: a number selects a topic ID, any other non-empty text selects a
        /// keyword; it is found on the source element or on a visual ancestor.
        /// </summary>
        public static readonly DependencyProperty KeywordProperty =
                                DependencyProperty.RegisterAttached("Keyword",
                                typeof(String),
                                typeof(Help));

        public static String GetFilename(DependencyObject d)
        {
            return ((String)d.GetValue(FilenameProperty));
        }

        public static void SetFilename(DependencyObject d, String value)
        {
            d.SetValue(FilenameProperty, value);
        }

        public static String GetKeyword(DependencyObject d)
        {
            return ((String)d.GetValue(KeywordProperty));
        }

        public static void SetKeyword(DependencyObject d, String value)
        {
            d.SetValue(KeywordProperty, value);
        }

        /// <summary>
        /// The string is passed unchanged as the TopicId parameter, so it is not parsed or checked
        /// here.
        /// </summary>
        public static void Show(string topic_IDs)
        {
            System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(null), System.Windows.Forms.HelpNavigator.TopicId, topic_IDs);
        }
    }
}
