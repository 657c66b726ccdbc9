/*
 * Attached boolean property that gives a UI element keyboard focus whenever it is visible. Setting
 * it true tries focus at once and subscribes to the element's visibility changes; setting it false
 * unsubscribes. Both paths share one visibility-checked focus step.
 */
using System.Windows;
using System.Windows.Input;

namespace Tornevel.UI.Shared.Behaviors
{
    public static class FocusBehavior
    {
        /// <summary>
        /// Default false means the change callback fires only on a real change, so repeatedly
        /// setting true cannot add duplicate handlers.
        /// </summary>
        public static readonly DependencyProperty ShouldFocusWhenVisibleProperty = DependencyProperty.RegisterAttached("ShouldFocusWhenVisible", typeof (bool), typeof (FocusBehavior), new PropertyMetadata(false, ShouldFocusWhenVisibleChanged));

        public static void SetShouldFocusWhenVisible(UIElement uiElement, bool value)
        {
            uiElement.SetValue(ShouldFocusWhenVisibleProperty, value);
        }

        public static bool GetShouldFocusWhenVisible(UIElement uiElement)
        {
            return (bool) uiElement.GetValue(ShouldFocusWhenVisibleProperty);
        }

        private static void ShouldFocusWhenVisibleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var uiElement = sender as UIElement;
            // Only UIElement has IsVisibleChanged and can take focus, so other targets are
            // ignored.
            if (uiElement == null) return;

            var shouldFocusWhenVisible = GetShouldFocusWhenVisible(uiElement);
            if (shouldFocusWhenVisible)
            {
                UpdateFocus(uiElement);
                // Covers elements that are hidden now and become visible later.
                uiElement.IsVisibleChanged += UiElementOnIsVisibleChanged;
            }
            else
            {
                uiElement.IsVisibleChanged -= UiElementOnIsVisibleChanged;
            }
        }

        private static void UiElementOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var uiElement = sender as UIElement;
            if (uiElement == null) return;
            
            UpdateFocus(uiElement);
        }

        private static void UpdateFocus(UIElement uiElement)
        {
            // A hide transition also raises IsVisibleChanged; this check makes it do nothing.
            if (!uiElement.IsVisible) return;

            Keyboard.PrimaryDevice.Focus(uiElement);
        }
    }
}
