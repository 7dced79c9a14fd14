using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
	/// <summary>
	/// (C180 - CONSOLIDAÇÃO POR ITEM DAS NOTAS FISCAIS ELETRÔNICAS NOS MODELOS 55 e 65)
	/// </summary>
	public class RegistroC180 : Registro
	{
		#region Global
		private readonly IContribStore _storeContrib;
		#endregion Global

		#region Campos do registro

		private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: false, isFixed: true);
		private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_DOC_INI", isMandatory: true);
		private readonly NumericoData _dataEmissaoFinal = new NumericoData("DT_DOC_FIN", isMandatory: true);
		private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, isMandatory: false, isFixed: false);
		private readonly NumericoCodigoIdentificacao _codigoNcm = new NumericoCodigoIdentificacao("COD_NCM", 8, isMandatory: false);
		private readonly NumericoCodigoIdentificacao _codigoIncidenciaIpi = new NumericoCodigoIdentificacao("EX_IPI", 3, isMandatory: false);
		private readonly Numerico _valorTotalItem = new Numerico("VL_TOT_ITEM", 19, isMandatory: true, isFixed: false, 2);

		#endregion Campos do registro

		#region Construtor
		public RegistroC180(IContribStore storeContrib) : base("C180")
		{
			_storeContrib = storeContrib;

			AddFields();
		}

		private void AddFields()
		{
			AddField(_codigoModelo);
			AddField(_dataEmissaoInicial);
			AddField(_dataEmissaoFinal);
			AddField(_codigoItem);
			AddField(_codigoNcm);
			AddField(_codigoIncidenciaIpi);
			AddField(_valorTotalItem);
		}
		#endregion Construtor

		#region Métodos
		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// When notes go to C600 by NCM, no C180 is written at all for this establishment.
			if (_storeContrib.PisCofinsSetting.ConsiderarNotasC600PorNcm)
			{
				return;
			}

			var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

			var situacoesNf = new[]
			{
				"02",
				"03",
				"04",
				"05" // Numerada - para o SPED não é situação regular, mas listamos aqui, pois no registro C100 são listadas as notas NÃO regulares,
				     // então para fins de soma e totalizações não gerenciais estas notas devem estar contempladas em alguma escrituração
			};

			//todas as notas agrupadas por ITEM e MODEL, excluindo energia elétrica, que tem um registro C180 diferente
			var movimentosAgrupados = _storeContrib.Movimentos
				.SomenteEstabelecimento(estabelecimento)
				.SomenteModelos(new[] { "55", "65" })
				.SomenteContribuicaoSocial()
				.SemDevolucoes()
				.SomenteSituacoesDiferentes(situacoesNf)
				.SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
				.Where(c => c.ValorContabil > 0)
				.ToList();

			// With no lines, neither C180 nor its children are written; Min and Max below would
			// also throw on an empty list.
			if (!movimentosAgrupados.Any()) return;

			// These dates are the same on every C180 of the establishment, because they span all
			// filtered lines rather than each item. Example: lines on the 3rd and the 28th give
			// those two dates on every line.
			_dataEmissaoInicial.Value = movimentosAgrupados.Min(c => c.DocLanc);
			_dataEmissaoFinal.Value = movimentosAgrupados.Max(c => c.DocLanc);

			// The same item sold under models 55 and 65 yields two C180 lines.
			var grupoItens = movimentosAgrupados.GroupBy(c => new { c.Item, c.Model });
			foreach (var movimento in grupoItens)
			{
				//valores dos campos
				var itemCadastro = _storeContrib.Items.FirstOrDefault(c => c.Item == movimento.Key.Item && c.Computador == estabelecimento.Codigo.PrefixoComUsuarioEMaquina()) ?? new ItemContrib();

				_codigoModelo.Value = movimento.Key.Model;
				_codigoItem.Value = movimento.Key.Item;
				_codigoNcm.Value = itemCadastro.Ncm;
				_codigoIncidenciaIpi.Value = itemCadastro.ExIPI;
				_valorTotalItem.Value = movimento.Sum(c => c.ValorContabil);

				//imprimir o próprio registro
				this.AppendLine(stringBuilder);

				// Children receive only this group's lines, wrapped as a single element of the key
				// array.
				var movimentosCopia = movimento.ToList();
				//imprimir filhos
				foreach (var registro in Registros)
				{
					registro.Append(stringBuilder, new object[]{movimentosCopia});
				}
			}
		}
		#endregion Métodos
	}
}
