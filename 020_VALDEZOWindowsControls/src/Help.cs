/*
 * Routes the WPF Help command (F1) to a WinForms help file in the Help folder beside the
 * application. The static constructor binds ApplicationCommands.Help at class level for every
 * FrameworkElement. Executed chooses a navigator from the command parameter or, failing that, a
 * topic keyword from the source element or its visual ancestors. FindFilename supplies the file
 * path for every call. Show offers the same topic-ID lookup to code that does not go through the
 * command.
 */
using VALDEZO.Windows.Controls.Properties;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WinFormsHelp = System.Windows.Forms.Help;
using HelpForm = System.Windows.Forms.Control;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Static class to implement context help in WPF.
    /// Context help is associated with a help file rather than
    /// being assigned to a specific element.
    /// This means that context help must be dealt with independently
    /// from other help, as F1 can give different context help depending
    /// on the location in the application, whereas WPF help is
    /// invoked as soon as F1 is pressed.
    /// </summary>
    public static class Help
    {
        /// <summary>
        /// A class-level binding makes every FrameworkElement answer ApplicationCommands.Help
        /// through CanExecute and Executed; being a static constructor, it runs only when the Help
        /// type is first used.
        /// </summary>
        static Help()
        {
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(ApplicationCommands.Help,
                    Executed, CanExecute));
        }

        #region Filename Attached DependencyProperty
        public static readonly DependencyProperty FilenameProperty =
            DependencyProperty.RegisterAttached(
                "Filename", typeof(string), typeof(Help));

        public static string GetFilename(DependencyObject d)
        {
            return (string)d.GetValue(FilenameProperty);
        }

        public static void SetFilename(DependencyObject d, string value)
        {
            d.SetValue(FilenameProperty, value);
        }
        #endregion

        #region Keyword Attached DependencyProperty
        /// <summary>
        /// Keyword selects the topic for Executed and FindKeyword: text that parses as an integer
        /// is a topic ID, any other text is a help keyword.
        /// </summary>
        public static readonly DependencyProperty KeywordProperty =
            DependencyProperty.RegisterAttached(
                "Keyword", typeof(string), typeof(Help));

        public static string GetKeyword(DependencyObject d)
        {
            return (string)d.GetValue(KeywordProperty);
        }

        public static void SetKeyword(DependencyObject d, string value)
        {
            d.SetValue(KeywordProperty, value);
        }
        #endregion
        /// <summary>
        /// Opens the help file at the topic ID given as text, e.g. Show("1042"), with a new
        /// unparented WinForms control as the owner.
        /// </summary>
        public static void Show(string topic_IDs)
        {
            WinFormsHelp.ShowHelp(new HelpForm(), FindFilename(null),
                System.Windows.Forms.HelpNavigator.TopicId, topic_IDs);
        }


        /// <summary>
        /// FindFilename always returns a path ending in the help file name, so the command is
        /// enabled for any FrameworkElement sender; for other senders CanExecute is left unchanged.
        /// </summary>
        private static void CanExecute(object sender,
            CanExecuteRoutedEventArgs args)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                string filename = FindFilename(fe);

                if (!String.IsNullOrEmpty(filename))
                {
                    args.CanExecute = true;
                }
            }
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DependencyObject context = args.OriginalSource as DependencyObject;

            string content = string.Empty;

            if (args.Parameter != null)
            {
                content = args.Parameter.ToString();
            }

            // The parameter "Search", "Index" or "Content" opens that view of the help file; any
            // other value, including no parameter, falls to the topic lookup in the default
            // branch.
            switch (content)
            {
                case "Search":
                    WinFormsHelp.ShowHelp(new HelpForm(), FindFilename(context),
                        System.Windows.Forms.HelpNavigator.Find, "");
                    break;
                case "Index":
                    WinFormsHelp.ShowHelp(new HelpForm(), FindFilename(context),
                        System.Windows.Forms.HelpNavigator.Index, null);
                    break;
                case "Content":
                    WinFormsHelp.ShowHelp(new HelpForm(), FindFilename(context),
                        System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    break;
                default:
                    // A Keyword set on the element that raised the command wins; only when it is
                    // unset (null) are the visual ancestors of the handling element searched.
                    string keyword = GetKeyword(context);
                    if (keyword == null)
                        keyword = FindKeyword(sender as DependencyObject);

                    if (!string.IsNullOrEmpty(keyword))
                    {
                        int topic_id;
                        // A keyword such as "1042" opens topic ID 1042; int.TryParse also accepts
                        // surrounding spaces and a sign, so " 7 " becomes "7".
                        if (int.TryParse(keyword, out topic_id))
                        {
                            WinFormsHelp.ShowHelp(new System.Windows.Forms.Control(), FindFilename(null),
                                System.Windows.Forms.HelpNavigator.TopicId, topic_id.ToString());
                        }
                        else
                        {
                            // A non-numeric keyword, e.g. "Anchors", is passed to the help file as
                            // a keyword lookup.
                            WinFormsHelp.ShowHelp(new HelpForm(), FindFilename(context), keyword);
                        }
                    }
                    else
                    {
                        // When no keyword is found anywhere, the help file opens at its default
                        // page.
                        WinFormsHelp.ShowHelp(new HelpForm(), FindFilename(context));
                    }
                    break;
            }
        }


        /// <summary>
        /// Walks up the visual tree, starting from the parent of sender, and returns the first
        /// Keyword that is not null. An ancestor whose Keyword is an empty string stops the walk,
        /// and reaching the root returns an empty string.
        /// </summary>
        private static string FindKeyword(DependencyObject sender)
        {
            if (sender != null)
            {
                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(sender);
                if (parent != null)
                {
                    string keyword = GetKeyword(parent);
                    if (keyword == null)
                        return FindKeyword(parent);
                    else
                        return keyword;
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Builds the path from the startup folder, e.g. C:\App becomes C:\App\Help\ plus the
        /// HelpFile resource; the sender argument is not used.
        /// </summary>
        private static string FindFilename(DependencyObject sender)
        {
            string filename = string.Empty;

            filename = System.Windows.Forms.Application.StartupPath.Trim();
            // Adds a trailing backslash only when StartupPath lacks one, so the separator is not
            // doubled.
            if (filename[filename.Length - 1] != '\\')
            {
                filename += "\\";
            }
            filename = filename + "Help\\" + Properties.Resources.HelpFile;
            return filename;
        }

    }
}
