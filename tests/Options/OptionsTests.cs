/*
 * Tests OptionManager's profile handling: it loads shipped defaults, writes the user profile,
 * keeps settings across reloads, falls back to a backup, encrypts the email password, applies a
 * group profile and maps folder aliases. OptionManager keeps static state, so every call goes
 * through an OptionRunner proxy that lives in a fresh AppDomain. The environment variables and
 * registry keys are set before the manager starts there. OptionRunner.Initialize must run before
 * its other methods, because they use the manager it creates. Each later Initialize replaces that
 * manager and reads the profile again from disk.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using OptionManagement;
using Xunit;

namespace DSSSuite.Tests.Options
{
	/// <summary>
	/// 020/021 options in an AppDomain of their own (OptionManager keeps static state), against a machine registry of their
	/// own (MONO_REGISTRY_PATH) and a profile folder of their own (XDG_CONFIG_HOME, Mono's ApplicationData folder).
	/// The install folder the registry names is the output folder, which holds the shipped DefaultConfig.xml / DefaultPreference.xml.
	/// </summary>
	public class OptionsTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-options-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Kept so that Dispose can restore the variable for other tests in the process;
		/// MONO_REGISTRY_PATH is simply cleared there.
		/// </summary>
		readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		readonly AppDomain domain;
		readonly OptionRunner run;

		public OptionsTests()
		{
			Directory.CreateDirectory(Path.Combine(root, "config"));
			// Environment variables apply to the whole process, so the new AppDomain and the
			// registry writes in Install both see these folders.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			domain = AppDomain.CreateDomain("Options", null, AppDomain.CurrentDomain.SetupInformation);
			// OptionRunner derives from MarshalByRefObject, so this returns a proxy. Calls cross
			// into the other domain, and their arguments and results (strings, uint, Return) cross
			// back.
			run = (OptionRunner)domain.CreateInstanceAndUnwrap(typeof(OptionRunner).Assembly.FullName, typeof(OptionRunner).FullName);
			run.Install(AppDomain.CurrentDomain.BaseDirectory);
		}

		public void Dispose()
		{
			// The domain is unloaded before the variables are reset and the folder is deleted, so
			// nothing inside it still uses them.
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
			Directory.Delete(root, true);
		}

		/// <summary>
		/// The profile folder under the XDG_CONFIG_HOME set in the constructor; the profile file is
		/// named after the login user.
		/// </summary>
		string ProfileDir { get { return Path.Combine(root, "config", "Minoza", "DSSPlayerProR5"); } }
		string ProfileFile { get { return Path.Combine(ProfileDir, Environment.UserName + ".xml"); } }

		[Fact]
		public void Initialize_LoadsShippedDefaults_WritesProfileAndAliasTable()
		{
			Assert.Equal(Return.retSuccess, run.Initialize());
			var profile = new XmlDocument();
			profile.Load(ProfileFile);
			Assert.Equal("1.0.13.0", profile.SelectSingleNode("/Profile/@version").Value);
			Assert.Equal(Environment.UserName, profile.SelectSingleNode("/Profile/IdInformation/Property/Author/UserIdentifier/LoginID").InnerText);
			Assert.Equal("1", profile.SelectSingleNode("/Profile/IdInformation/Property/Author/@enable").Value);
			Assert.True(File.Exists(Path.Combine(ProfileDir, "Preference.xml")));
			Assert.Equal(0u, run.GetDeleteOption());
			// The alias is replaced by the Personal folder path, and the backslash part after it
			// is kept as it stands.
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\DSSPlayer", run.Alias2Dir(@"[PersonalFolder]\DSSPlayer"));
			// GetTempPath ends with a separator, so the alias is followed directly by "dss-x".
			Assert.Equal("[TempFolder]dss-x", run.Dir2Alias(Path.Combine(Path.GetTempPath(), "dss-x")));
		}

		[Fact]
		public void SetCfgWfGeneral_SurvivesSaveAndReload_AndReachesSubscriber()
		{
			run.Initialize();
			// The default DeleteOption is 0, so the subscriber sees an EDIT of GeneralData from 0
			// to 2.
			Assert.Equal("retSuccess EDIT GeneralData 0>2", run.SetDeleteOption(2));
			Assert.Equal(Return.retSuccess, run.Initialize());
			Assert.Equal(2u, run.GetDeleteOption());
		}

		[Fact]
		public void BrokenProfile_FallsBackToBackup()
		{
			run.Initialize();
			run.SetDeleteOption(1);
			run.SetDeleteOption(2);
			// The profile is cut off as unclosed XML. The test expects the value 1 from the save
			// before the last one to come back from the backup, and the broken file to be kept as
			// ".Error2".
			File.WriteAllText(ProfileFile, "<Profile><IdInformation>");
			Assert.Equal(Return.retSuccess, run.Initialize());
			Assert.Equal(1u, run.GetDeleteOption());
			Assert.True(File.Exists(ProfileFile + ".Error2"));
		}

		[Fact]
		public void EmailPassword_IsStoredEncrypted_AndReadBackPlain()
		{
			run.Initialize();
			Assert.Equal(Return.retSuccess, run.AddEmailProfile("office", "s3cret"));
			var profile = new XmlDocument();
			profile.Load(ProfileFile);
			string stored = profile.SelectSingleNode("/Profile/AuthorInformation/MailFtp/Email/Email/ProfileList/Profile/Password").InnerText;
			// The stored password must be one or more pairs of lowercase hex digits, not the plain
			// text; the readback below gives it plain.
			Assert.Matches("^([0-9a-f]{2})+$", stored);
			Assert.Equal("office:s3cret", run.FirstEmailProfile());
		}

		[Fact]
		public void GroupApply_MergesOnlyTheChosenItems()
		{
			run.Initialize();
			// "True 2 0": Exec succeeds, DeleteOption takes the group's 2, and SynchronizeTime
			// keeps 0 instead of the group's 1 because its control was not chosen.
			Assert.Equal("True 2 0", run.GroupApplyDeleteOption(2, 1));
			Assert.Equal(Return.retSuccess, run.Initialize());
			Assert.Equal(2u, run.GetDeleteOption());
		}

		[Fact]
		public void GroupRename_MovesTheGroupLocks()
		{
			run.Initialize();
			// The setting locked to "Old" reads back as "Sales", and the unlocked LocalMode lock
			// stays empty.
			Assert.Equal("Sales|", run.RenameGroup("Old", "Sales"));
		}

		[Fact]
		public void MailAddressProfile_SurvivesSaveAndReload()
		{
			run.Initialize();
			run.SetToListProfile(3);
			Assert.Equal(Return.retSuccess, run.Initialize());
			Assert.Equal(3u, run.FirstToListProfile());
		}

		/// <summary>Same-named siblings without type, id or name are compared by position, not each with the first.</summary>
		[Fact]
		public void XmlComparer_FindsADifferenceInTheSecondOfTwoLikeSiblings()
		{
			XmlDocument repository = new XmlDocument(), profile = new XmlDocument();
			repository.LoadXml("<Profile><List><Item>a</Item><Item>a</Item></List></Profile>");
			profile.LoadXml("<Profile><List><Item>a</Item><Item>b</Item></List></Profile>");
			// Nonzero means a difference was found: the second Items differ ("a" against "b").
			Assert.NotEqual(0, new XmlComparer().Compare(repository, profile));
		}

		[Fact]
		public void DateTimeString_ReadsSecondsWithoutMilliseconds()
		{
			Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), DateTimeString.GetValue("2024-01-02T03:04:05"));
		}
	}

	/// <summary>Runs inside the test's AppDomain.</summary>
	public class OptionRunner : MarshalByRefObject
	{
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
		/// <summary>
		/// Set only by Initialize; every other method needs it.
		/// </summary>
		OptionManager manager;

		public void Install(string outDir)
		{
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			Set(Pro + @"Dictation Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Pro + @"Dictation Module\Install", "Version", "1.0.0");
			// The media path key under the standard Windows CurrentVersion path, pointed at a
			// Linux sound folder.
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
		}

		static void Set(string key, string name, object value)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
				k.SetValue(name, value);
		}

		public Return Initialize()
		{
			manager = new OptionManager();
			return manager.Initialize(ModuleType.DictationModule);
		}

		public uint GetDeleteOption()
		{
			CfgWfGeneral g;
			manager.GetCfgWfGeneral(out g);
			return g.uiDeleteOption;
		}

		/// <summary>Sets Workflow/General DeleteOption; returns the result and what a subscriber was told, as 003 reads it.</summary>
		public string SetDeleteOption(uint value)
		{
			string told = "none";
			// Formats the event as "<operation> <data type> <before>><after>", falling back to the
			// numbers when it is not an EDIT of GeneralData.
			OptionManager.DataChangeEventHandler h = (s, e) => told =
				(e.uiOperation == (uint)OptionManagerEventArgs.ChangeOperation.EDIT ? "EDIT" : e.uiOperation.ToString()) + " "
				+ (e.uiDataType == (uint)OptionManagerEventArgs.ChangeDataType.GeneralData ? "GeneralData" : e.uiDataType.ToString()) + " "
				+ ((CfgWfGeneral)e.clsPreObj).uiDeleteOption + ">" + ((CfgWfGeneral)e.clsPostObj).uiDeleteOption;
			manager.evtDataChangeEvent += h;
			CfgWfGeneral g;
			manager.GetCfgWfGeneral(out g);
			g.uiDeleteOption = value;
			Return r = manager.SetCfgWfGeneral(g);
			// Unsubscribed so that the handler does not stay attached to the manager after this
			// call.
			manager.evtDataChangeEvent -= h;
			// "D" formats a failing Return as its number.
			return (r == Return.retSuccess ? "retSuccess" : r.ToString("D")) + " " + told;
		}

		public string Alias2Dir(string alias)
		{
			string dir;
			// "none" stands for a failed mapping.
			return manager.Alias2Dir(alias, out dir) ? dir : "none";
		}

		public string Dir2Alias(string dir)
		{
			string alias;
			return manager.Dir2Alias(dir, out alias) ? alias : "none";
		}

		public Return AddEmailProfile(string name, string password)
		{
			CfgMfEmailProfile p;
			// The profile comes from CreateCfgMfEmailProfile, which fills it before it is changed
			// and added.
			manager.CreateCfgMfEmailProfile(out p);
			p.strProfileName = name;
			p.strPassword = password;
			return manager.AddCfgMfEmailProfile(p);
		}

		public string FirstEmailProfile()
		{
			ArrayList list;
			manager.GetCfgMfEmailProfileList(out list);
			var p = (CfgMfEmailProfile)list[0];
			return p.strProfileName + ":" + p.strPassword;
		}

		public void SetToListProfile(uint profile)
		{
			UsrOtherSettings o;
			manager.GetUsrOtherSettings(out o);
			// Replaces the whole To list with a single address that carries the given profile
			// number.
			o.arrSendViaEmailToList = new ArrayList { new CfgWfMailAddressInfo { strName = "a", strEmailAddress = "a@example.com", uiProfile = profile } };
			manager.SetUsrOtherSettings(o);
		}

		public uint FirstToListProfile()
		{
			UsrOtherSettings o;
			manager.GetUsrOtherSettings(out o);
			return ((CfgWfMailAddressInfo)o.arrSendViaEmailToList[0]).uiProfile;
		}

		/// <summary>
		/// A group profile (in memory) with DeleteOption and SynchronizeTime changed, applied to this profile with only
		/// DeleteOption's control chosen; returns Exec's result and this profile's two values.
		/// </summary>
		public string GroupApplyDeleteOption(uint deleteOption, uint synchronizeTime)
		{
			// A second manager stands in for the group profile. Its change is made only in memory
			// and is then merged into manager.
			var group = new OptionManager();
			group.Initialize(ModuleType.DictationModule);
			CfgWfGeneral g;
			group.GetCfgWfGeneral(out g);
			g.uiDeleteOption = deleteOption;
			g.uiSynchronizeTime = synchronizeTime;
			((IOptionManager)group).SetCfgWfGeneral(g);
			// Only the DeleteOption panel's key is chosen, with the value "1".
			var chosen = new Hashtable { { "WORKFLOW.General.pnlDeleteOption", "1" } };
			bool ok = GroupApplyProfile.Exec(manager, group, chosen);
			manager.GetCfgWfGeneral(out g);
			return ok + " " + g.uiDeleteOption + " " + g.uiSynchronizeTime;
		}

		/// <summary>Locks a setting to one group, renames the author's group; returns the lock groups of a locked and an unlocked setting.</summary>
		public string RenameGroup(string oldGroup, string newGroup)
		{
			CfgWfGeneral g;
			manager.GetCfgWfGeneral(out g);
			g.strDeleteOptionGroup = oldGroup;
			manager.SetCfgWfGeneral(g);
			CfgIdAuthorIdentifier id;
			manager.GetCfgIdAuthorIdentifier(out id);
			// No setter is called after this change. The lock group read back below is expected to
			// show the new name, so the change takes effect through the object
			// GetCfgIdAuthorIdentifier returned.
			id.strGroupName = newGroup;
			manager.GetCfgWfGeneral(out g);
			return g.strDeleteOptionGroup + "|" + g.strLocalModeGroup;
		}
	}
}
