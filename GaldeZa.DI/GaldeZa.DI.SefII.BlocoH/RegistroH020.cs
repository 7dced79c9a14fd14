/*
 * Builds the H020 inventory summary line from IStoreSef data, then hands the same item list to the
 * child inventory records. The constructor registers eleven fields. Append assigns all of them
 * from the store's totals, writes the line with AppendLine and passes the detail lines to
 * RegistroFilhos, which the caller must set beforehand.
 */
using GaldeZa.DI.Sped;
using System.Collections.Generic;
using System.Linq;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoH
{
#pragma warning disable 1591

	public class RegistroH020 : Registro, IRegistroPaiInventario
	{
		private readonly IStoreSef _storeSef;

		private readonly Campos.Numerico _indicadorDataInventario = new Campos.Numerico("IND_DT", 1, true, false, 0);

		private readonly Campos.NumericoData _dataDocumento = new Campos.NumericoData("DT_INV", true);

		private readonly Campos.Numerico _valorEstoque = new Campos.Numerico("VL_ESTQ", 1, false, false, 2);

		private readonly Campos.Numerico _valorIcmsRecuperar = new Campos.Numerico("VL_ICMS_REC", 1, false, false, 2);

		private readonly Campos.Numerico _valorIpiRecuperar = new Campos.Numerico("VL_IPI_REC", 1, false, false, 2);

		private readonly Campos.Numerico _valorPisRecuperar = new Campos.Numerico("VL_PIS_REC", 1, false, false, 2);

		private readonly Campos.Numerico _valorCofinsRecuperar = new Campos.Numerico("VL_COFINS_REC", 1, false, false, 2);

		private readonly Campos.Numerico _valorTribNaoCumulativo = new Campos.Numerico("VL_TRIB_NC", 1, false, false, 2);

		private readonly Campos.Numerico _valorEstoqueNaoCumulativo = new Campos.Numerico("VL_ESTQ_NC", 1, false, false, 2);

		private readonly Campos.Alpha _numeroLancamentoContabil = new Campos.Alpha("NUM_LCTO", 12, false, false, null);

		private readonly Campos.Alpha _codigoReferenciaObs = new Campos.Alpha("COD_INF_OBS", 9, false, false, null);

		public RegistroH020(IStoreSef storeSef) : base("H020")
		{
			_storeSef = storeSef;

			AddField();
		}

		public List<IRegistroFilhoInventario> RegistroFilhos { get; set; }

		private void AddField()
		{
			AddField(_indicadorDataInventario);
			AddField(_dataDocumento);
			AddField(_valorEstoque);
			AddField(_valorIcmsRecuperar);
			AddField(_valorIpiRecuperar);
			AddField(_valorPisRecuperar);
			AddField(_valorCofinsRecuperar);
			AddField(_valorTribNaoCumulativo);
			AddField(_valorEstoqueNaoCumulativo);
			AddField(_numeroLancamentoContabil);
			AddField(_codigoReferenciaObs);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// The list is built once, so every Sum below and the child records all work from the
			// same snapshot of InventarioItens. Only the first InformacoesComplementares entry is
			// used.
			var inventarioItens = _storeSef.InventarioItens.ToList();
			var informacaoComplementar = _storeSef.InformacoesComplementares.FirstOrDefault();

			_indicadorDataInventario.Value = null;
			_dataDocumento.Value = _storeSef.DataFinal;
			// VL_ESTQ and VL_ESTQ_NC get the same total. For example, items with VlTotal 100.00
			// and 50.50 give 150.50 in both fields, and an empty list gives 0.
			_valorEstoque.Value = inventarioItens.Sum(c => c.VlTotal);
			_valorIcmsRecuperar.Value = inventarioItens.Sum(c => c.ValorIcms);
			_valorIpiRecuperar.Value = inventarioItens.Sum(c => c.ValorIpi);
			_valorPisRecuperar.Value = inventarioItens.Sum(c => c.ValorPis);
			_valorCofinsRecuperar.Value = inventarioItens.Sum(c => c.ValorCofins);
			_valorTribNaoCumulativo.Value = 0m;
			_valorEstoqueNaoCumulativo.Value = inventarioItens.Sum(c => c.VlTotal);
			_numeroLancamentoContabil.Value = null;

			// When there is no complementary entry, the observation code is not reassigned, so it
			// keeps whatever value an earlier Append on this instance set.
			if (informacaoComplementar != null)
			{
				_codigoReferenciaObs.Value = informacaoComplementar.Codigo;
			}

			AppendLine(stringBuilder);

			// This runs after AppendLine, so the detail lines follow the summary line in the
			// output.
			RegistroFilhos.Append(stringBuilder, inventarioItens);
		}
	}

#pragma warning restore 1591
}
