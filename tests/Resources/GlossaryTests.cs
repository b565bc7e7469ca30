/*
 * Checks the static Glossary against the i18n data beside the test binaries: loading a location
 * and a language, looking up text by id, falling back to ENU, the results for a missing id or
 * location, the language list and the update-manager texts. Initialize replaces shared state, so
 * each test initializes first. The Glossary collection keeps these tests from running alongside
 * others that use it.
 */
using System;
using DSS.GUIResourceLib;
using Xunit;

namespace DSSSuite.Tests.Resources
{
	/// <summary>The suite's glossary (012 Glossary over 015 GlossaryLibrary) reading the shipped i18n data beside the programs.</summary>
	[Collection("Glossary")]
	public class GlossaryTests
	{
		[Fact]
		public void KnownIdReturnsItsEnuTextWithLineBreaks()
		{
			Assert.Equal(Glossary.GlossaryResult.Success, Glossary.Initialize("app", "ENU"));
			Assert.Equal("DSS Player Pro", Glossary.GetString((int)Glossary.ID.ApplicationName));
			Assert.Equal("a.DS2 already exists." + Environment.NewLine + "Do you want to replace it?",
				string.Format(Glossary.GetString(1333), "a.DS2"));
			// The Replace form drops the '&' marker, since GetString(1072) gives "&Copy".
			Assert.Equal("Copy", Glossary.GetStringReplace(1072));
			Assert.Equal("ENU", Glossary.GetInitLanguage());
		}

		[Theory]
		[InlineData("DEU", Glossary.GlossaryResult.DefaultLangNotFound)]
		[InlineData("JPN", Glossary.GlossaryResult.AddLangNotFound)]
		public void LanguageWithoutItsFileFallsBackToEnu(string language, Glossary.GlossaryResult expected)
		{
			// Both results still leave ENU loaded, as the asserts below show.
			Assert.Equal(expected, Glossary.Initialize("app", language));
			Assert.Equal("&Copy", Glossary.GetString(1072));
			Assert.Equal("ENU", Glossary.GetInitLanguage());
		}

		[Fact]
		public void MissingIdOrLocGivesTheLibrarysAnswer()
		{
			Assert.Equal(Glossary.GlossaryResult.Success, Glossary.Initialize("app", "ENU"));
			Assert.Equal("", Glossary.GetString(99999));
			// After the failed Initialize below, the id that gave "Copy" before gives an empty
			// string.
			Assert.Equal(Glossary.GlossaryResult.LocNameEmpty, Glossary.Initialize("", "ENU"));
			Assert.Equal(Glossary.GlossaryResult.EnuLocNotFound, Glossary.Initialize("nosuchloc", "ENU"));
			Assert.Equal("", Glossary.GetString(1072));
		}

		[Fact]
		public void LanguageListComesFromTheI18nFolders()
		{
			Glossary.Initialize("app", "ENU");
			var list = Glossary.GetLanguageList();
			Assert.Contains(list, l => l.ID == "ENU" && l.Name == "English" && l.SortOder == 1);
			Assert.Equal("ENU", Glossary.ChangeNametoID("English"));
			Assert.Equal("English", Glossary.ChangeIDtoName("ENU"));
			// An unknown name gives an empty id rather than null.
			Assert.Equal("", Glossary.ChangeNametoID("Klingon"));
		}

		[Fact]
		public void UpdateManagerTextsComeFromUpdmgr()
		{
			Assert.Equal(Glossary.GlossaryResult.Success, Glossary.Initialize("updmgr", "ENU"));
			Assert.Equal("Update Manager", Glossary.GetString(ResourceCode.CapUpdateManager));
			Assert.Contains(Environment.NewLine, Glossary.GetStringReplaceLF(updmgr.IDS_DOWNLOAD_CONFIRMATION));
			Assert.Equal("Downloading... 40%", string.Format(Glossary.GetString(20014), 40));
		}
	}
}
