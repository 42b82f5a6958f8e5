/*
 * Defines a 3D view that exposes its WPF content, takes a trackball View position, saves and
 * restores its state, and offers ZoomAll.
 */
using _3DTools.Trackball;
using System.Windows;

namespace VALDEZO.Contracts
{
    public interface IView3D
    {
        FrameworkElement Content { get; }
        void SetViewPosition(View view);

        void SaveState();
        void RestoreState();

        void ZoomAll();
    }
}
