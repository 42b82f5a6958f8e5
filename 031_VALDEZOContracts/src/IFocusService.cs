/*
 * Tracks focus per object and property name. Focus and UnFocus return a bool, and GetStatus
 * returns a nullable bool with a third, null state. GotFocus and LostFocus use
 * PropertyChangedEventHandler, whose event args carry a property name.
 */
using SellaVia.Common;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IFocusService: IService
    {
        event PropertyChangedEventHandler GotFocus;
        event PropertyChangedEventHandler LostFocus;

        bool Focus(object obj, string propertyName);
        bool UnFocus(object obj, string propertyName);
        
        bool? GetStatus(object obj, string propertyName);
    }
}
