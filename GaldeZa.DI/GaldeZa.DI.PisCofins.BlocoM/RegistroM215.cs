/*
 * Writes M215 lines for base-adjustment entries handed over as lists of PisCofinsM215, copying
 * nine properties per entry into reused field objects before each line. Output comes only through
 * the IEnumerable overload; the params override writes nothing.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM215 : Registro, IRegistroFilho

    {
        private readonly IContribStore _storeContrib;

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ_BC", 1, false, true);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ_BC", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ_BC", 2, true);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ_BC", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF");
        private readonly Alpha _codigoDaConta = new Alpha("COD_CTA", 255);
        private readonly Alpha _cnpj = new Alpha("CNPJ", 14);
        private readonly Alpha _infoComplementar = new Alpha("INFO_COMPL", 255);

        public RegistroM215(IContribStore storeContrib) : base("M215")
        {
            _storeContrib = storeContrib;

            AddiFields();
        }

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
        /// Writes no lines; callers must use the overload that takes the registros sequence.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only items that are a List<PisCofinsM215> are written; nulls, single entries, arrays
            // and other collection types are skipped without error. Example: a sequence holding
            // one list of three entries and one bare PisCofinsM215 yields three lines.
            foreach (var regObj in registros)
            {
                if (regObj is List<PisCofinsM215> regLst)
                {
                    foreach (PisCofinsM215 reg in regLst)
                    {
                        // Every field is reassigned per entry, so no value carries over from the
                        // previous line.
                        _indicadorAjuste.Value = reg.IndTipoAjusteId;
                        _valorAjuste.Value = reg.ValorAjuste;
                        _codigoAjuste.Value = reg.CodAjuste;
                        // NUM_DOC takes NumProcesso, and CNPJ takes the entry's
                        // CnpjDoEstabelecimento.
                        _numeroDocumento.Value = reg.NumProcesso;
                        _descricaoAjuste.Value = reg.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = reg.DataReferencia;
                        _codigoDaConta.Value = reg.CodigoDaContaAnalitica;
                        _cnpj.Value = reg.CnpjDoEstabelecimento;
                        _infoComplementar.Value = reg.InformacaoComplementar;

                        // Written once per entry, in list order.
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
    }
}
