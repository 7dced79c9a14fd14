using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using System;
using System.Collections.Generic;
using System.Linq;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoH
{
#pragma warning disable 1591

	/// <summary>
	/// Inventory child record. It writes one H030 line per item group and skips groups with neither
	/// quantity nor value.
	/// </summary>
	public class RegistroH030 : Registro, IRegistroFilhoInventario
	{
		private readonly IStoreSef _storeSef;

		private readonly Campos.Numerico _indicadorPosse = new Campos.Numerico("IND_POSSE", 1, true, false, 0);

		private readonly Campos.Alpha _codigoParticipante = new Campos.Alpha("COD_PART", 28, false, false, null);

		private readonly Campos.Numerico _indicadorItem = new Campos.Numerico("IND_ITEM", 1, true, false, 0);

		private readonly Campos.NumericoCodigoIdentificacao _codigoNcm = new Campos.NumericoCodigoIdentificacao("COD_NCM", 8, true);

		private readonly Campos.Alpha _codigoItem = new Campos.Alpha("COD_ITEM", 28, false, false, null);

		private readonly Campos.Alpha _codigoUnidade = new Campos.Alpha("UNID", 10, false, false, null);

		private readonly Campos.Numerico _valorUnitario = new Campos.Numerico("VL_UNIT", 1, false, false, 6);

		private readonly Campos.Numerico _quantidade = new Campos.Numerico("QTD", 1, false, false, 6);

		private readonly Campos.Numerico _valorItem = new Campos.Numerico("VL_ITEM", 1, false, false, 2);

		private readonly Campos.Numerico _valorIcmsRecuperar = new Campos.Numerico("VL_ICMS_REC_I", 1, false, false, 2);

		private readonly Campos.Numerico _valorIpiRecuperar = new Campos.Numerico("VL_IPI_REC_I", 1, false, false, 2);

		private readonly Campos.Numerico _valorPisRecuperar = new Campos.Numerico("VL_PIS_REC_I", 1, false, false, 2);

		private readonly Campos.Numerico _valorCofinsRecuperar = new Campos.Numerico("VL_COFINS_REC_I", 1, false, false, 2);

		private readonly Campos.Numerico _valorTribNaoCumulativoRecuperavel = new Campos.Numerico("VL_TRIB_NC_I", 1, false, false, 2);

		private readonly Campos.Alpha _codigoReferenciaObs = new Campos.Alpha("COD_INF_OBS", 9, false, false, null);

		public RegistroH030(IStoreSef storeSef) : base("H030")
		{
			_storeSef = storeSef;

			AddField();
		}

		private void AddField()
		{
			AddField(_indicadorPosse);
			AddField(_codigoParticipante);
			AddField(_indicadorItem);
			AddField(_codigoNcm);
			AddField(_codigoItem);
			AddField(_codigoUnidade);
			AddField(_valorUnitario);
			AddField(_quantidade);
			AddField(_valorItem);
			AddField(_valorIcmsRecuperar);
			AddField(_valorIpiRecuperar);
			AddField(_valorPisRecuperar);
			AddField(_valorCofinsRecuperar);
			AddField(_valorTribNaoCumulativoRecuperavel);
			AddField(_codigoReferenciaObs);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// Only the list overload writes lines.
			throw new NotSupportedException();
		}

		public void Append(IStringBuilder stringBuilder, List<InventarioFiscalItem> inventarios)
		{
			// Items that differ in code, NCM, unit, ownership code or BPCode give separate lines.
			// Every value on a line is summed over its group.
			var inventariosAgrupados = inventarios.GroupBy(c => new { c.Item, c.Ncm, Unidade = c.Unidade, Posse = c.CodPropriedade, c.BPCode });

			foreach (var inventario in inventariosAgrupados)
			{
				// Example: a group with quantities 1 and 2 totalling 150 gets QTD 3 and VL_UNIT
				// 50.
				var qtd = inventario.Sum(v => v.Qtd);
				var valorTotal = inventario.Sum(c => c.VlTotal);

				// A group with zero quantity but a non-zero value is still written, with VL_UNIT
				// and VL_ITEM both 0.
				if (qtd == 0 && valorTotal == 0)
					continue;

				// SingleOrDefault throws if two items share the code. When no item matches, a new
				// Item supplies IND_ITEM.
				var item = _storeSef.Items.SingleOrDefault(c => c.Codigo == inventario.Key.Item) ?? new Sped.Item();
				var informacaoComplementar = _storeSef.InformacoesComplementares.FirstOrDefault();

				//// IND_POSSE
				//		Valores válidos:
				//				0 - Estoque de propriedade do declarante e em seu poder;
				//				1 - Estoque de propriedade de terceiros em poder do declarante;
				//				2 - Estoque de propriedade do declarante em poder de terceiros

				switch (inventario.Key.Posse)
				{
					// The stored ownership codes "1", "2" and "3" map to IND_POSSE 0, 1 and 2.
					case "1":
						_indicadorPosse.Value = 0;
						break;
					case "2":
						_indicadorPosse.Value = 1;
						break;
					case "3":
						_indicadorPosse.Value = 2;
						break;
				}

				// COD_PART
				//	Preenchimento:
				//		Campo obrigatório exceto para o caso: IND_POSSE = 0

				_codigoParticipante.Value = inventario.Key.BPCode;

				// IND_ITEM
				//	Valores válidos:
				//		0 - Mercadoria para revenda;
				//		1 - Matéria-Prima;
				//		2 - Embalagem;
				//		3 - Produto em Processo;
				//		4 - Produto Acabado;
				//		5 - Subproduto;
				//		6 - Produto Intermediário;
				//		7 - Material de Uso e Consumo;
				//		8 - Ativo Imobilizado;
				//		9 - Outros insumos;
				//		10 - Outras.

				_indicadorItem.Value = item.TipoItem;

				// COD_NCM
				//		Preenchimento:
				//			Código da NCM (Nomenclatura Comum do Mercosul ou
				//			Tabela de Leitura Óptica).

				_codigoNcm.Value = inventario.Key.Ncm;

				// COD_ITEM
				//	Preenchimento:
				//		Campo obrigatório. Informe o código do item. Validações:
				//			Não pode ter códigos duplicados para campos
				//			COD_PART, COD_ITEM, NCM, UNID_INV, POSSE_IND e BPCode distintos na tabela 0200.

				_codigoItem.Value = inventario.Key.Item;

				// UNID
				//	Preenchimento:
				//		Campo obrigatório. Informe a unidade de medida.

				_codigoUnidade.Value = inventario.Key.Unidade;

				// VL_UNIT
				//		Preenchimento:
				//			O valor unitário do item informado no inventário.
				//		Validações:
				//			VL_UNIT = (VL_ITEM / QTD)

				_valorUnitario.Value = inventario.Sum(v => v.Qtd) != 0 ? inventario.Sum(c => c.VlTotal) / inventario.Sum(v => v.Qtd) : 0;

				// QTD
				//		Validações:
				//			QTD >=0

				_quantidade.Value = inventario.Sum(c => c.Qtd);

				// VL_ITEM

				//		Preenchimento:
				//			O item corresponde ao somatório dos itens com o mesmo valor para
				//			os campos COD_NCM, COD_ITEM, UNID_INV e POSSE_IND.
				//		Validações:
				//			VL_ITEM >= 0 (zero)

				_valorItem.Value = inventario.Sum(v => v.Qtd) > 0 ? inventario.Sum(c => c.VlTotal) : 0;
				// Tax values are summed over the group even when VL_ITEM is forced to 0.
				_valorIcmsRecuperar.Value = inventario.Sum(c => c.ValorIcms);
				_valorIpiRecuperar.Value = inventario.Sum(c => c.ValorIpi);
				_valorPisRecuperar.Value = inventario.Sum(c => c.ValorPis);
				_valorCofinsRecuperar.Value = inventario.Sum(c => c.ValorCofins);
				// VL_TRIB_NC_I is always zero.
				_valorTribNaoCumulativoRecuperavel.Value = 0m;

				// The same first complementary information is used for every line. Without one,
				// COD_INF_OBS is not assigned.
				if (informacaoComplementar != null)
				{
					_codigoReferenciaObs.Value = informacaoComplementar.Codigo;
				}

				// All other fields are reassigned per group before the line is written.
				AppendLine(stringBuilder);
			}
		}
	}

#pragma warning restore 1591
}
