/*
 * Checks the AMI reply parser and the status lookup without calling the native library. A UTF-8
 * reply with multi-byte characters and a trailing NUL must split at character positions 4 and 9,
 * and the unknown codes 0 and 999 must share one description.
 */
using System.Text;
using Xunit;

namespace RENROZA.Tests
{
	public class AMITests
	{
		[Fact]
		public void Recive5000SplitsTheUtf8ReplyWithoutTheTrailingZero()
		{
			byte[] data = Encoding.UTF8.GetBytes("600000000{\"name\":\"สมชาย\"}\0");
			AMI.Recive5000 recive = new AMI.Recive5000(ref data);
			Assert.Equal("6000", recive.ReActioCode4);
			Assert.Equal("00000", recive.ReturnStatus5);
			Assert.Equal("{\"name\":\"สมชาย\"}", recive.DataJSON);
		}

		[Fact]
		public void GetStatus3DescriptionNamesTheLibraryCodesAndOneTextForOthers()
		{
			AMI.AMI_STATUS status = new AMI.AMI_STATUS();
			Assert.Equal("REQUEST TIMEOUT", status.GetStatus3Description(101));
			Assert.Equal("WRONG MODE", status.GetStatus3Description(203));
			Assert.Equal(status.GetStatus3Description(0), status.GetStatus3Description(999));
		}
	}
}
