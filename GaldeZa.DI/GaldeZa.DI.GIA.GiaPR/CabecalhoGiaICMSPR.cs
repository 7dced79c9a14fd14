/*
 * Builds the header record of the GIA ICMS PR file. Five fields are registered once at
 * construction. Each Append call then fills them from the shared ParametroGiaPR store and writes
 * them as one line.
 */
using GaldeZa.DI.GIA.GiaPR.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaPR
{
	public class CabecalhoGiaICMSPR : RegistroGiaPR
	{
		#region Campos

		private readonly AlphaGiaPR _crcContabilista = new AlphaGiaPR("Gia_CrcContabilista", 10, false, false);
		private readonly NumericoGiaPR _valorEstoque = new NumericoGiaPR("Gia_ValorEstoque", 15, true, true, 2);
		private readonly NumericoGiaPR _numFuncionarios = new NumericoGiaPR("Gia_NumFuncionarios", 5, true, true, 0);
		private readonly NumericoGiaPR _valorFolhaPagto = new NumericoGiaPR("Gia_ValorFolhaPagto", 15, true, true, 2);
		private readonly NumericoGiaPR _qtdeLinhas = new NumericoGiaPR("Gia_QtdeLinhas", 2, true, true, 0);

		#endregion

		#region Constructors

		public CabecalhoGiaICMSPR()
			: base("1")
		{
			AddFields();
		}

		#endregion

		#region Methods

		private void AddFields()
		{
			this.AddField(_crcContabilista);
			this.AddField(_valorEstoque);
			this.AddField(_numFuncionarios);
			this.AddField(_valorFolhaPagto);
			this.AddField(_qtdeLinhas);
		}

		/// <summary>
		/// Values are reassigned on every call before AppendLine, so repeated Append calls reflect
		/// the store's current state; the stock value is always set to null and the line count is
		/// fixed at 58.
		/// </summary>
		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			_crcContabilista.Value = ParametroGiaPR.Contabilista.Crc;
			_valorEstoque.Value = null;
			_numFuncionarios.Value = ParametroGiaPR.QuantidadeFuncionarios;
			_valorFolhaPagto.Value = ParametroGiaPR.ValorFolhaPagamento;
			_qtdeLinhas.Value = 58;

			AppendLine(stringBuilder);
		}

		#endregion
	}
}
