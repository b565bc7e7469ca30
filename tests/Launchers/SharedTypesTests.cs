using DSS;
using Xunit;

namespace DSSSuite.Tests.Launchers
{
	/// <summary>018's address lists, as the mail settings store and read them back.</summary>
	public class SharedTypesTests
	{
		[Fact]
		public void AddressListRoundTripsThroughItsSerializedForm()
		{
			var list = EMailAddressList.SplitString("Ann Lee(ann@example.org);bob@example.org;");
			Assert.Equal(2, list.Count);
			Assert.Equal("Ann Lee", list[0].DispName);
			Assert.Equal("ann@example.org;bob@example.org", list.AddressCSV());
			var back = new EMailAddressList();
			back.SplitString(',', list.Serialize());
			Assert.Equal("Ann Lee(ann@example.org),bob@example.org(bob@example.org)", back.Serialize());
			Assert.True(back[1] == list[1]);
		}

		/// <summary>Addresses typed one a line in Windows (CR LF) keep their name and address whole.</summary>
		[Fact]
		public void AddressesOneALineKeepNameAndAddress()
		{
			var list = new EMailAddressList();
			list.SplitString(';', "Ann Lee(ann@example.org)\r\nbob@example.org");
			Assert.Equal("Ann Lee", list[0].DispName);
			Assert.Equal("ann@example.org", list[0].Address);
		}
	}
}
