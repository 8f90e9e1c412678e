using ProjectTDLL;
using Xunit;

// The cipher every server call rests on (Assets/Scripts/ProjectTDLL/UnitObj.cs).
public class CipherTests
{
	[Fact]
	public void EncryptThenDecryptGivesTheTextBack()
	{
		UnitObj.NetDllSetting();
		string enc = UnitObj.encrypt("1=ab12=Guest=0=");
		Assert.NotEqual("1=ab12=Guest=0=", enc);
		Assert.Equal("1=ab12=Guest=0=", UnitObj.decrypt(enc));
	}

	[Fact]
	public void CharacterOutsideTheAlphabetIsDropped()
	{
		UnitObj.NetDllSetting();
		Assert.Equal("ab", UnitObj.decrypt(UnitObj.encrypt("ab.")));
	}
}
