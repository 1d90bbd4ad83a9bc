// Stand-in for the Batch plug-in's unlock module and its redeem server: a code is looked up in the
// file Host.BatchCodesFile names (`CODE=feature,feature` lines); a known code raises
// RedeemCodeSuccess with an offer of those features, any other RedeemCodeFailed. The server's
// automatic offer for this player is Host.BatchOffer (`feature,feature`), raised as
// RedeemAutomaticOffer when the plug-in first starts in a run; nothing is offered when it is unset.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Batch
{
	public class BatchUnlock
	{
		public event Action<Offer> RedeemAutomaticOffer;
		public event Action<string, Offer> RedeemCodeSuccess;
		public event Action<string, FailReason, CodeErrorInfo> RedeemCodeFailed;

		public void RedeemCode(string code)
		{
			string line = null;
			if (!string.IsNullOrEmpty(Host.BatchCodesFile) && File.Exists(Host.BatchCodesFile))
				line = File.ReadAllLines(Host.BatchCodesFile).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(code + "="));
			if (line == null)
			{
				Host.Print("Batch: code " + code + " refused");
				if (RedeemCodeFailed != null) RedeemCodeFailed(code, FailReason.InvalidCode, new CodeErrorInfo());
				return;
			}
			Offer offer = OfferOf(line.Substring(code.Length + 1));
			Host.Print("Batch: code " + code + " redeemed: " + string.Join(", ", offer.Features.Select(f => f.Reference)));
			if (RedeemCodeSuccess != null) RedeemCodeSuccess(code, offer);
		}

		static bool offered;

		internal void OfferAutomatically()
		{
			if (string.IsNullOrEmpty(Host.BatchOffer) || offered) return;
			offered = true;
			Offer offer = OfferOf(Host.BatchOffer);
			Host.Print("Batch: automatic offer: " + string.Join(", ", offer.Features.Select(f => f.Reference)));
			if (RedeemAutomaticOffer != null) RedeemAutomaticOffer(offer);
		}

		static Offer OfferOf(string features)
		{
			var offer = new Offer();
			foreach (string reference in features.Split(','))
				offer.Features.Add(new Feature { Reference = reference.Trim() });
			return offer;
		}
	}
}
