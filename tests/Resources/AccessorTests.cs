/*
 * Checks the resource accessor: images, icons and texts are looked up by name; an unknown name, or
 * a name of the other kind, gives null. Reflection over the generated Resources class then makes
 * sure every declared bitmap and icon property yields a value.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using DSS.GUIResourceLib;
using Xunit;

namespace DSSSuite.Tests.Resources
{
	/// <summary>012 Accessor over the embedded placeholder images, icons and texts.</summary>
	public class AccessorTests
	{
		[Fact]
		public void ImageAndIconNamesReturnThem()
		{
			var image = Accessor.GetImage("DM_TM_Icon_TB_Copy_22");
			Assert.IsType<Bitmap>(image);
			Assert.Equal(new Size(22, 22), image.Size);
			Assert.NotNull(Accessor.GetIcon("security"));
			Assert.Equal("Intro scan", Accessor.GetStringReplace("MENU_INTRO_SCAN"));
		}

		[Fact]
		public void UnknownNameOrOtherTypeGivesNull()
		{
			Assert.Null(Accessor.GetImage("NoSuchImage"));
			// A name that exists as an image gives null when asked for as an icon, and the reverse
			// also holds.
			Assert.Null(Accessor.GetIcon("DM_TM_Icon_TB_Copy_22"));
			Assert.Null(Accessor.GetImage("security"));
			Assert.Null(Accessor.GetString("LoggingOn"));
		}

		[Fact]
		public void EveryDeclaredImageAndIconIsEmbedded()
		{
			var resources = typeof(Accessor).Assembly.GetType("DSS.GUIResourceLib.Properties.Resources");
			// The generated properties are static and non-public, hence the binding flags; reading
			// each one loads its embedded resource.
			var missing = resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
				.Where(p => p.PropertyType == typeof(Bitmap) || p.PropertyType == typeof(Icon))
				.Where(p => p.GetValue(null) == null).Select(p => p.Name).ToList();
			Assert.Empty(missing);
		}
	}
}
