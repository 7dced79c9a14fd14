/*
 * Writes M615 lines from a sequence whose items are expected to be lists of PisCofinsM615. The
 * constructor registers nine shared field objects, and the parent-key Append writes nothing. The
 * sequence overload walks every list in turn, copies each element's values into the fields and
 * then emits one line per element. Because all nine fields are reassigned before every AppendLine,
 * no value carries over from one element to the next.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM615 : DI.Sped.Registro, DI.Sped.IRegistroFilho
    {
        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ_BC", 1, false, true);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ_BC", 19, true, scale: 2);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ_BC", 2, true);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ_BC", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF");
        private readonly Alpha _codigoDaConta = new Alpha("COD_CTA", 255);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Alpha _infoComplementar = new Alpha("INFO_COMPL", 255);
        private readonly IContribStore _storeContrib;

        public RegistroM615(IContribStore storeContrib) : base("M615")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }
        /// <summary>
        /// Registers the nine fields once, in this sequence; reordering these calls changes the
        /// order in which the base Registro receives them.
        /// </summary>
        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
            AddField(_codigoDaConta);
            AddField(_cnpj);
            AddField(_infoComplementar);
        }

        /// <summary>
        /// Intentionally produces no output; lines are written only by the sequence overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                // Only items that are a List<PisCofinsM615> produce output. A null item, a single
                // PisCofinsM615 or any other kind of collection fails this test and is skipped
                // without error.
                if (registro is List<PisCofinsM615> pisCofinsM615List)
                {
                    // An empty list writes no lines; a list of three adjustments writes three M615
                    // lines.
                    foreach (var it in pisCofinsM615List)
                    {
                        _indicadorAjuste.Value = it.IndTipoAjusteId;
                        _valorAjuste.Value = it.ValorAjuste;
                        _codigoAjuste.Value = it.CodAjuste;
                        // The NUM_DOC field is filled from the adjustment's NumProcesso.
                        _numeroDocumento.Value = it.NumProcesso;
                        _descricaoAjuste.Value = it.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = it.DataReferencia;
                        _codigoDaConta.Value = it.CodigoDaContaAnalitica;
                        _cnpj.Value = it.CnpjDoEstabelecimento;
                        _infoComplementar.Value = it.InformacaoComplementar;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
    }
}
