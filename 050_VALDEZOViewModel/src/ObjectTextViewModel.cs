/*
 * Value type that pairs display text with an object. Equality and hashing follow only the object,
 * so an instance can be compared with another instance or with the raw object.
 */
using System;

namespace VALDEZO.ViewModel
{
    public struct ObjectTextViewModel
    {
        public ObjectTextViewModel(string text, object obj)
            : this()
        {
            this.Text = text;
            this.Object = obj;
        }

        public string Text { get; private set; }
        public object Object { get; private set; }

        /// <summary>
        /// Text is ignored: new ObjectTextViewModel("A", 5).Equals(5) and .Equals(new
        /// ObjectTextViewModel("B", 5)) are both true.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is ObjectTextViewModel) ?
                Object.Equals(this.Object, ((ObjectTextViewModel)obj).Object) :
                Object.Equals(this.Object, obj);
        }

        public override string ToString()
        {
            return this.Text;
        }

        /// <summary>
        /// A null Object falls back to the struct's default hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.Object == null) ? base.GetHashCode() : this.Object.GetHashCode();
        }
    }
}
