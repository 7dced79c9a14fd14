/*
 * Represents the Nova Lima output file. The constructor registers its single block, and CreateFile
 * loads movements before the base class writes the file with the REM extension.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
	public class DesNovaLimaMgArquivo : Arquivo
	{
		private readonly IDesNovaLimaMgStore _desNovaLimaMgRepository;

		public DesNovaLimaMgArquivo(IDesNovaLimaMgStore store) : base("ESC")
		{
			_desNovaLimaMgRepository = store;
			if (store == null)
			{
				throw new ArgumentNullException("store", "Parâmetro não pode ser nulo");
			}
			AddBloco<BlocoDesNovaLimaMg>(new BlocoDesNovaLimaMg(store, this));
		}

		public override string CreateFile(string pPath, string mesAno)
		{
			// Movements are loaded into the same store the block's records were built with, before
			// the base call.
			_desNovaLimaMgRepository.LoadMovimento();

			Ext = "REM";
			return base.CreateFile(pPath, mesAno);
		}

	}
}
