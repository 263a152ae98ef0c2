using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Rings.Tests.HostTests;

namespace Rings.Tests
{
	/// <summary>The store and treasure pages of the lobby.</summary>
	public class PageTests
	{
		[Fact]
		public void StoreRowsAndUnpaidPurchases()
		{
			LoginToMap();
			Click("ButtonStore");
			Shows("TextTitle \"100 Gold Coins\"");
			Assert.Contains("TextTitle \"500 Gold Coins\"\n            TextCost \"USD 3.99\"", Screen);
			Click("ButtonBuy");
			Shows("The purchase was not paid.");
			Click("ButtonOK");
			TestEngine.Settle();
			Assert.DoesNotContain("BuyStoreItemFailed", Screen);

			// The flag is static, so finally resets it whatever happens and later tests see unpaid
			// again.
			UnityPurchasing.AnswersPaid = true;
			try
			{
				Click("ButtonBuy#2");
				Shows("BuyStoreItemFailed");
			}
			finally { UnityPurchasing.AnswersPaid = false; }
		}

		[Fact]
		public void TreasureRowsGreyedExchangeAndFullExchange()
		{
			LoginToMap();
			Click("ButtonTreasure");
			Shows("ImageIcon (Cherry)");
			Assert.Contains("ImageIcon (Apple)\n          TextOwn \"1\"", Screen);
			Assert.Contains("ImageIcon (Banana)\n          TextOwn \"2\"", Screen);
			Assert.Contains("ImageExchargeList (grey)\n          TextGetCoinNumber \"300\"", Screen);
			Shows("ImageCollect2 (Conch, grey)");
			Assert.Contains("ImageExchargeList\n          TextGetCoinNumber \"100\"", Screen);
			Click("ButtonTreasureInfo#2");
			Shows("TextInfoName \"Banana\"");
			Assert.Contains("ImageInfoIcon (Banana)", Screen);
			Click("TreasureInfo");
			Assert.DoesNotContain("TextInfoName", Screen);

			Click("ButtonExcharge#2");
			Assert.DoesNotContain("SystemTips", Screen);
			Click("ButtonExcharge");
			Shows("Exchange these items for coins?");
			Click("ButtonOK");
			// Worked numbers: 500 coins plus the 100 row gives 600. One Banana and the only Apple
			// are spent, so Banana drops from 2 to 1 and Apple is gone.
			Shows("TextCoin \"600\"");
			Shows("ImageIcon (Banana)\n          TextOwn \"1\"");
			Assert.DoesNotContain("ImageIcon (Apple)", Screen);
		}
	}
}
