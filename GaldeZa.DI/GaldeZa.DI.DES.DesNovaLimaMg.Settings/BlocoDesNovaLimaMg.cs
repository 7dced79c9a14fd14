/*
 * Builds the fixed record sequence for the Nova Lima file: a header record that is given one
 * detail record, then a trailer record that is given the store and the owning file. AppendBlock
 * writes those records in that order to the shared builder and logs the start and end.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DesNovaLimaMg.Registros.IssVersao102;
using GaldeZa.DI.DES.DesNovaLimaMg.Registros.IssVersao102.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
	public class BlocoDesNovaLimaMg : IBlocoGia
	{
		private readonly ILog _log = LogFactory.GetLog<Bloco>();
		private readonly IArquivo _arquivo;
		private readonly IDesNovaLimaMgStore _desDesNovaLimaMgStore;

		private readonly List<IRegistroDesNovaLimaMg> _registros = new List<IRegistroDesNovaLimaMg>();

		public BlocoDesNovaLimaMg(IDesNovaLimaMgStore desNovaLimaMgStore, IArquivo arquivo)
		{
			_desDesNovaLimaMgStore = desNovaLimaMgStore;
			_arquivo = arquivo;
			AddRegistros();
			// AddRegistros must run first, or this list would be empty. ToList makes a separate
			// list, so replacing Registros later does not change what AppendBlock writes, since
			// AppendBlock iterates _registros.
			Registros = _registros.Cast<IRegistroGia>().ToList();
		}

		private void AddRegistros()
		{
			// The detail record is not added to _registros; it is handed only to the header.
			var RegC100 = new RegistroHeader(_desDesNovaLimaMgStore, new List<IRegistroMovimentoDesNovaLimaMg>
			{
				new RegistroDetalhe(_desDesNovaLimaMgStore)
			});
			_registros.Add(RegC100);

			_registros.Add(new RegistroTrailler(_desDesNovaLimaMgStore, _arquivo));
		}

		public void AppendBlock(IStringBuilder stringBuilder)
		{
			_log.Info("Inicio da geração do bloco");
			foreach (var registroIcms in _registros)
			{
				registroIcms.Append(stringBuilder);
			}
			_log.Info("Fim da geração do bloco");
		}

		public IList<IRegistroGia> Registros { get; set; }

	}
}
