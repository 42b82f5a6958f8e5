using System;

using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Rail Profile이 Auto로 선정되어 있을때 사용하는 ViewModel
    /// #Auto_Rail_Profile_Setting
    /// </summary>
    public class AutoRailProfileViewModel : ViewModelBase, IRailProfile
    {
        public AutoRailProfileViewModel()
        {
        }
        /// <summary>
        /// Callers going through IProfile get an empty name, while bindings to the public Name get
        /// the localized Auto text.
        /// </summary>
        string IProfile.Name => string.Empty;

        EFigure IRailProfile.Figure => throw new NotSupportedException();

        ERailProfileType IRailProfile.ProfileType => throw new NotSupportedException();

        ERolledType IRailProfile.RolledType => throw new NotSupportedException();

        public string Name => Resources.RailResource.Auto;
    }

    public class CustomRailProfileViewModel : ViewModelBase, IRailProfile
    {
        public CustomRailProfileViewModel()
        {
        }
        /// <summary>
        /// Through IProfile the name is the fixed string "Custom", independent of the localized
        /// text returned by the public Name.
        /// </summary>
        string IProfile.Name => "Custom";

        EFigure IRailProfile.Figure => throw new NotSupportedException();

        ERailProfileType IRailProfile.ProfileType => throw new NotSupportedException();

        ERolledType IRailProfile.RolledType => throw new NotSupportedException();

        public string Name => Resources.RailResource.Custom;
    }
}
