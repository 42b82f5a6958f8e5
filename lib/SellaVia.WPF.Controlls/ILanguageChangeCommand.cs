using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace SellaVia.WPF.Controlls
{
    /// <summary>
    /// Raised after the language changed, with the new and the previous culture.
    /// </summary>
    public delegate void LanguageChangeEventHandler(object sender, CultureInfo newCulture, CultureInfo oldCulture);

    /// <summary>
    /// Command that switches the culture of the program; it reports CurrentCulture and
    /// CurrentUICulture through PropertyChanged and raises Executed after each switch.
    /// </summary>
    public interface ILanguageChangeCommand : ICommand, INotifyPropertyChanged
    {
        event LanguageChangeEventHandler Executed;

        bool CanExecute(CultureInfo parameter);

        void Execute(CultureInfo parameter);

        CultureInfo CurrentCulture { get; }

        CultureInfo CurrentUICulture { get; }
    }
}
