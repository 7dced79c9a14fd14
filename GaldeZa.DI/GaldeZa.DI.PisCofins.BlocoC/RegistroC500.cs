/*
 * Writes one C500 line per document for a given establishment, each followed by the lines of its
 * child records for that document's movements. The document set joins two queries: credit
 * movements of models 06, 29, 28 and 66, and model 55 credit movements whose CFOP is in
 * CfopAquisicaoEnergiaEletrica and whose situation is in SituacoesValidas. Movements are grouped
 * by document key and amounts are summed per group. Each child receives the group's movements
 * right after the C500 line, so child lines follow their parent. The field set is chosen once, in
 * the constructor, from the layout version.
 */
namespace GaldeZa.DI.PisCofins.BlocoC
{
    using Sped;
    using Sped.Campos;
    using Sped.Extentions;
    using Sped.Models;
    using System.Collections.Generic;
    using System.Linq;
    using Tipos;
    using static ConstsPisCofins;

    public class RegistroC500 : Registro, IRegistroEstabelecimento
	{
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;

		/// <summary>
		/// Children are registered with AddRecords before the fields are added; the same list is
		/// kept to feed them movements in Append.
		/// </summary>
		public RegistroC500(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C500")
		{
            _registroMovimentos = registroMovimentos;
            _storeContrib = storeContrib;
            AddRecords(registroMovimentos.Cast<IRegistro>().ToList());
            AddFields();
		}
		
		private void AddFields()
		{
            // VersaoLayout is read only here, so it must already be set in the store at
            // construction. Version 6 and above adds CHV_DOCe as the last field; below 6 the
            // record ends at VL_COFINS.
            if ((int)_storeContrib.VersaoLayout >= 6)
            {
                AddFields_Layout06();
            }
            else
            {
                AddFields_Layout05();
            }
		}

        private void AddFields_Layout05()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataEmissao);
            AddField(_dataEntrada);
            AddField(_valorDocumento);
            AddField(_valorIcms);
            AddField(_codigoInformacaoComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
        }
        private void AddFields_Layout06()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataEmissao);
            AddField(_dataEntrada);
            AddField(_valorDocumento);
            AddField(_valorIcms);
            AddField(_codigoInformacaoComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_chv_Doce);
       }

		#region [Campos]
		private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
		private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
		private readonly Alpha _serie = new Alpha("SER", 4, false, false);
		private readonly Alpha _subSerie = new Alpha("SUB", 3, false, false);
		private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
		private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);
		private readonly NumericoData _dataEntrada = new NumericoData("DT_ENT", true);
		private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
		private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
		private readonly Alpha _codigoInformacaoComplementar = new Alpha("COD_INF", 6, false, false);
		private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
		private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
		private readonly Alpha _chv_Doce = new Alpha("CHV_DOCe", 44, false, false);
		#endregion

        /// <summary>
        /// Applied only to the model 55 query; movements of the other models pass whatever their
        /// situation.
        /// </summary>
        private readonly string[] SituacoesValidas = { "00", "01", "02", "03", "06", "07", "08" };

        private static readonly string[] modelos = { "06", "29", "28", "66" };

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
            // Both queries start from the whole store and narrow to _estabelecimento, which the
            // establishment overload of Append sets before running this method.
            var movimentosModelos = _storeContrib.Movimentos
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteModelos(modelos)
                .SomenteCredito()
                .ToList();

            var movimentosEnergiaEletrica = _storeContrib.Movimentos
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteModelos(new[] { "55" })
                .SomenteCredito()
                .SomenteComCfops(CfopAquisicaoEnergiaEletrica)
                .SomenteSituacoes(SituacoesValidas)
                .ToList();

            var movimentos = movimentosModelos.Concat(movimentosEnergiaEletrica);

            // When neither query matches, the method returns before writing anything, so this
            // establishment gets no C500 line and no child line.
            if (movimentos.IsEmpty())
            {
                return;
            }

            // The key includes the access key and both dates, so two movements with the same
            // document number but different DocLanc make two C500 lines. DocLanc is renamed
            // DocDate in the key and goes to DT_ENT, while DocDoc goes to DT_DOC.
            foreach (var chave in movimentos.GroupBy(c => new {c.CardCode, c.Model, c.Situacao, c.SeriesStr, c.SubStr, c.Serial, DocDate = c.DocLanc, c.DocDoc, c.ChaveNfe}))
			{
				_codigoParticipante.Value = chave.Key.CardCode;
                _codigoModelo.Value = chave.Key.Model;
				_codigoSituacao.Value = chave.Key.Situacao;
				_serie.Value = chave.Key.SeriesStr;
				// A sub-series that fails IsNumeric, such as "A", is written as null.
				_subSerie.Value = chave.Key.SubStr.IsNumeric() ? chave.Key.SubStr : null;
				_numeroDocumento.Value = chave.Key.Serial;
				_dataEmissao.Value = chave.Key.DocDoc;
				_dataEntrada.Value = chave.Key.DocDate;
				// Example: movements of one document with ValorContabil 100.00 and 50.00 yield
				// VL_DOC 150.00.
				_valorDocumento.Value = chave.Sum(c => c.ValorContabil);
				_valorIcms.Value = chave.Sum(c => c.ValorIcms);
				_valorPis.Value = chave.Sum(c => c.ValorPis);
				_valorCofins.Value = chave.Sum(c => c.ValorCofins);
				_chv_Doce.Value = chave.Key.ChaveNfe;
				AppendLine(stringBuilder);

                // The group is materialised once, and the same list is passed to every child.
                // Children such as C505 keep that reference and read it during their own Append.
                var movimentoChave = chave.ToList();
                foreach (var registroMovimentoFilho in _registroMovimentos)
                {
                    registroMovimentoFilho.Append(stringBuilder, movimentoChave);
                }
            }
		}

        /// <summary>
        /// Entry point: stores the establishment, then the one-argument Append call binds to the
        /// params override.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
