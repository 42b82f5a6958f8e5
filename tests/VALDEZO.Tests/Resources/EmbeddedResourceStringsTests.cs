using System.Reflection;
using FentaVan.IO;
using Xunit;

namespace VALDEZO.Tests.Resources
{
    /// <summary>
    /// A resource class reads its strings from the .resx embedded under its ResourceManager's name:
    /// the save question of FentaVan.IO falls back to Properties.Resources when no text is set.
    /// </summary>
    public class EmbeddedResourceStringsTests
    {
        [Fact]
        public void SaveQuestion_WithoutOwnTexts_ShowsTheEmbeddedResourceStrings()
        {
            // The texts are members of the internal LoadSaveService, not of ILoadSaveService.
            object service = Factory.GetLoadSaveService();
            PropertyInfo message = service.GetType().GetProperty("MessageText");
            PropertyInfo caption = service.GetType().GetProperty("CaptionText");
            message.SetValue(service, string.Empty);
            caption.SetValue(service, string.Empty);

            Assert.Equal("You data has been changed. Save changes?", message.GetValue(service));
            Assert.Equal("Save", caption.GetValue(service));
        }
    }
}
