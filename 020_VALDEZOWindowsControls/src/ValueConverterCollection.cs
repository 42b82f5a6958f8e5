namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Typed freezable collection of AFreezableValueConverter items, adding no members.
    /// </summary>
    class ValueConverterCollection : System.Windows.FreezableCollection<AFreezableValueConverter>
    {
        public ValueConverterCollection()
        { }
    }
}
