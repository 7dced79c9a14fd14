/*
 * Writes one C199 line for each import document number among the parent's movements, carrying the
 * summed PIS and COFINS of that document. The parent key is converted to movements and narrowed by
 * SomenteImportacao, then grouped by NumeroDocumentoImportacao. The shared field objects are
 * refilled for each group before AppendLine.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC199 : Registro
    {
        private readonly Alpha _tipoDocumento = new Alpha("COD_DOC_IMP", 255);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC_IMP", 255);
        private readonly Numerico _valorPis = new Numerico("VL_PIS_IMP", 19, scale: 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS_IMP", 19, scale: 2);
        /// <summary>
        /// Registered last in AddFields, so it comes after the COFINS value in the field list.
        /// </summary>
        private readonly Alpha _numeroDrawBack = new Alpha("NUM_DOC_IMP", 255);

        public RegistroC199() : base("C199")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_tipoDocumento);
            AddField(_numeroDocumento);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_numeroDrawBack);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentosImportacao = chaveRegistroSuperior
                .ChaveSuperiorComoMovimentoContribs()
                .SomenteImportacao();

            // When there are no import movements, nothing is written.
            if (!movimentosImportacao.Any())
            {
                return;
            }

            // Movements that share an import document number fall into one group. For example,
            // three movements for the same number with PIS 10.00, 5.00 and 2.50 give one line with
            // VL_PIS_IMP 17.50.
            var movimentosImportacaoAgrupados = from movimento in movimentosImportacao
                                                group movimento by new
                                                {
                                                    movimento.NumeroDocumentoImportacao,
                                                }
                into grupoMovimento
                                                select grupoMovimento;

            foreach (var grupo in movimentosImportacaoAgrupados)
            {
                // The document type is the same constant for every group.
                _tipoDocumento.Value = Consts.DocumentoImportacaoNormal;
                // Symbols and accents are stripped from the number before it is written.
                _numeroDocumento.Value = grupo.Key.NumeroDocumentoImportacao.NoSimbols().NoAccents();
                _valorPis.Value = grupo.Sum(c => c.ValorPIS);
                _valorCofins.Value = grupo.Sum(c => c.ValorCOFINS);

                AppendLine(stringBuilder);
            }
        }
    }
}
