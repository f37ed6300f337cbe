using UnityEngine;
using Xunit;

public class CryptTests {
	[Fact]
	public void SetInt_stores_the_value_encrypted_and_GetInt_gives_it_back_or_the_default()
	{
		PlayerPrefs.DeleteAll();
		Assert.Equal(0, Crypt.GetInt("myClearStage"));
		Assert.Equal(4, Crypt.GetInt("myClearStage", 4));
		Crypt.SetInt("myClearStage", 12);
		// The stored text must not parse as a number, because the value is kept encoded.
		Assert.False(int.TryParse(PlayerPrefs.GetString("myClearStage"), out _));
		Assert.Equal(12, Crypt.GetInt("myClearStage"));
	}
}
