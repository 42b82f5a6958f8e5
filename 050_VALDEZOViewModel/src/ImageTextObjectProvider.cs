/*
 * Attaches a model object of type T to the text and image source held by ImageTextProvider, so a
 * selected list entry can give back the object it shows.
 */
using System;
using SellaVia.WPF.Controlls.Class;

namespace VALDEZO.ViewModel
{
    public class ImageTextObjectProvider<T> : ImageTextProvider
    {
        private T m_object;
        public ImageTextObjectProvider(string text, string imageSource, T obj)
            : base(text, imageSource)
        {
            this.Object = obj;
        }

        public T Object
        {
            get { return this.m_object; }
            set { this.m_object = value; }
        }
    }
}
