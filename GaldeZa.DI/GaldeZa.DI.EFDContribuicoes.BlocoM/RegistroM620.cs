/*
 * Formats M620 adjustment lines and nests child records beneath each one. The constructor keeps
 * the caller's child list by reference, registers each child with AddRecord, then registers six
 * fields. The list-based Append writes one M620 line per PisCofinsM620 item. Straight after each
 * line it asks every child, in list order, to append from that item's RegistrosM625, so child
 * lines follow their parent line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM620 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1, false, true);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ", 2);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF", false);

        /// <summary>
        /// A null registroFilhos throws at the ForEach call. Because the list is stored, not
        /// copied, children added to it later are used by Append but were never passed to
        /// AddRecord.
        /// </summary>
        public RegistroM620(IContribStore storeContrib, List<IRegistroFilho> registroFilhos)
            : base("M620")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registroFilhos;

            _registrosFilhos.ForEach(c => AddRecord(c));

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
        }

        /// <summary>
        /// Empty body; this overload writes neither M620 lines nor child lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        /// <summary>
        /// Elements other than List&lt;PisCofinsM620&gt; are skipped. For two items and children A
        /// and B, output is: item 1 line, A then B for item 1, item 2 line, then A then B for item
        /// 2.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofinsM620> registrosM620)
                {
                    foreach (var item in registrosM620)
                    {
                        _indicadorAjuste.Value = item.IndTipoAjusteId;
                        _valorAjuste.Value = item.ValorAjuste;
                        _codigoAjuste.Value = item.CodAjuste;
                        _numeroDocumento.Value = item.NumProcesso;
                        _descricaoAjuste.Value = item.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = item.DataReferencia;
                        AppendLine(stringBuilder);

                        foreach (var filho in _registrosFilhos)
                        {
                            // Each child receives a one-element list wrapping RegistrosM625; a
                            // child writes only if its own type test accepts that object,
                            // otherwise it adds nothing.
                            filho.Append(stringBuilder, new List<object> { item.RegistrosM625 });
                        }
                    }
                }
            }
        }
    }
}
