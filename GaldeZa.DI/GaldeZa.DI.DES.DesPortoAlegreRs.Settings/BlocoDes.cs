/*
 * Builds the record list for the Porto Alegre file and writes it. The constructor resets the
 * store's line counter and adds one services-provided record, which starts with an empty movement
 * list. AppendBlock appends each record in list order and logs around the run using the block's
 * string form.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DesPortoAlegreRs.Layout.Registos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	public class BlocoDes : IBlocoDesPortoAlegreRs
	{

		private readonly IDesPortoAlegreRsStore _DesStore;
		private readonly ILog _log = LogFactory.GetLog<BlocoDes>();

		public BlocoDes(IDesPortoAlegreRsStore DesStore)
		{
			_DesStore = DesStore;
			Registros = new List<IRegistroDesPortoAlegreRs>();
			AddRecords();
		}


		private void AddRecords()
		{
			// The counter is set to 1 before the record is built with this store, so every new
			// block restarts it at 1.
			_DesStore.NumeroDaLinha = 1;
			var AddRegistro10 = new RelacaoServicosPrestados(_DesStore, new List<IRegistroMovimentoDesPortoAlegreRs>());
			Registros.Add(AddRegistro10);
		}

		public IList<IRegistroDesPortoAlegreRs> Registros { get; set; }

		public void AppendBlock(IStringBuilder stringBuilder)
		{
			_log.InfoFormat("Inicio da geração do bloco : [{0}]", this);
			foreach (var registroPis in Registros)
			{
				registroPis.Append(stringBuilder);
			}
			_log.InfoFormat("Fim da geração do bloco : [{0}]", this);
		}
	}
}
