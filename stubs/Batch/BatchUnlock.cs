// Stand-in for the Batch plug-in's unlock module and its redeem server: a code is looked up in the
// file Host.BatchCodesFile names (`CODE=feature,feature` lines); a known code raises
// RedeemCodeSuccess with an offer of those features, any other RedeemCodeFailed. Nothing here makes
// an automatic offer, so RedeemAutomaticOffer is never raised.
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
			var offer = new Offer();
			foreach (string reference in line.Substring(code.Length + 1).Split(','))
				offer.Features.Add(new Feature { Reference = reference.Trim() });
			Host.Print("Batch: code " + code + " redeemed: " + string.Join(", ", offer.Features.Select(f => f.Reference)));
			if (RedeemCodeSuccess != null) RedeemCodeSuccess(code, offer);
		}
	}
}
