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
	}
}
