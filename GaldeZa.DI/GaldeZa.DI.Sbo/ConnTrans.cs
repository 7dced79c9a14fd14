/*
 * Wraps work in a using scope. The constructor records a previous-transaction flag through
 * StartTransIfNeeded. Commit and RollBack both pass that flag, with the matching eEndTrans value,
 * to EndTransIfNeeded, and Dispose issues a RollBack at most once.
 */
using System;
using Obberel.DI;
using SAPbobsCOM;

namespace GaldeZa.DI.Sbo
{
    public class ConnTrans : IDisposable
    {	
		private readonly bool _prevTrans;
		private bool _disposed;
		public ConnTrans()
		{
			StartTransIfNeeded(out _prevTrans);
		}

		private void Dispose(bool pDisposing)
		{
			// The _disposed guard makes a second Dispose call a no-op, so the rollback path runs
			// once per instance even if Commit already ran.
			if (_disposed) return;

			if (pDisposing)
			{
				RollBack();
			}
			_disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private static void StartTransIfNeeded(out bool pPrevTrans)
		{	
			pPrevTrans = true;
		}

		public void Commit()
		{
			EndTransIfNeeded(_prevTrans, eEndTrans.scCommit);
		}

		public void RollBack()
		{
			EndTransIfNeeded(_prevTrans, eEndTrans.scRollback);
		}

		private static void EndTransIfNeeded(bool pPrevTrans, eEndTrans pEndTrans)
		{
			
		}
    }
}
