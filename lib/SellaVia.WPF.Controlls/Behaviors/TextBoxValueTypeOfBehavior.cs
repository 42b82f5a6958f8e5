using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace SellaVia.WPF.Controlls.Behaviors
{
    /// <summary>
    /// Lets a text box take only what its value type allows. The value type is the ValueType
    /// property of the text box's DataContext (MeasurementViewModel, TextViewModel); without one
    /// any text passes. With HandlePreviewKeyDown, Enter writes the text to its binding source.
    /// </summary>
    public class TextBoxValueTypeOfBehavior : Behavior<TextBox>
    {
        public TextBoxValueTypeOfBehavior()
        {
            HandlePreviewKeyDown = true;
        }

        public bool HandlePreviewKeyDown { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            base.OnDetaching();
        }

        private ValueTypeOf getValueType()
        {
            object context = AssociatedObject.DataContext;
            PropertyInfo property = context == null ? null : context.GetType().GetProperty("ValueType");
            if (property != null && property.PropertyType == typeof(ValueTypeOf))
                return (ValueTypeOf)property.GetValue(context);
            return ValueTypeOf.STRING;
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox box = AssociatedObject;
            // The text as it would be after the input replaces the selection.
            string text = box.Text.Remove(box.SelectionStart, box.SelectionLength).Insert(box.SelectionStart, e.Text);
            e.Handled = !getValueType().Accepts(text);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (HandlePreviewKeyDown && e.Key == Key.Enter)
            {
                BindingExpression expression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
                if (expression != null)
                    expression.UpdateSource();
                e.Handled = true;
            }
        }
    }
}
