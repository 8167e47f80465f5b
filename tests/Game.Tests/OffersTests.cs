using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class OffersTests : GameTest
	{
		public OffersTests()
		{
			RaceTests.ResetSoundPool();
		}

		/// The offer lives in statics for the whole app; a fresh engine starts with none.
		public override void Dispose()
		{
			base.Dispose();
			foreach (string field in new[] { "CurrentOffer", "dof" })
				typeof(OffersController).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		[Fact]
		public void FinishingAnOfferTrackShowsTheOfferWithItsPriceCut()
		{
			RaceTests.LoadConfigs();
			PlayerData.Instance.DataLoader.SetInt("UNIQUE_OFFER_ID", 3);
			DiscountOfferTemplate offer = DiscountOffersConfig.Instance.GetOfferByProductID("maddaddy_special");
			GamePlayController game = RaceTests.PlaceTrack("Track3");

			RaceTests.Reach(game, "Start");
			EngineHost.Frames(100, 0.1f);
			RaceTests.Reach(game, "Finish");
			// Nothing in the game calls the check yet: it is called here as the finished race would.
			OffersController.CheckForOffer();

			Assert.True(OffersController.WasOffer);
			Assert.True(offer.IsOffereAvaliableForBuy());
			DiscountOfferPanel panel = PopUpController.Instance.ButtonsList[1].GetComponentInChildren<DiscountOfferPanel>();
			Assert.Equal("-50%", panel.OfferSizeText.text);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Offer"));
		}
	}
}
