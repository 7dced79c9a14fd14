/*
 * Writes M220 adjustment lines and, beneath each one, its M225 details. The IEnumerable<object>
 * overload looks for elements that are List<PisCofinsM220> and writes one line per adjustment.
 * After each line it asks every child writer to render that adjustment's RegistrosM225. Children
 * are registered through AddRecord and also kept locally for this nested call, and the six field
 * objects are reused for every line.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Dao;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Exceptions;
using GaldeZa.DI.Sped.Interfaces;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM220 : Registro, IRegistroFilho
    {
        #region Atributos

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Child writers called after each M220 line, in list order.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1, false, true, null);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ", 2, true);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF");

        #endregion

        #region Construtores

        public RegistroM220(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M220")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            registrosFilhos.ForEach(c => AddRecord(c));
            AddiFields();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Registration order fixes the column order of the line. NUM_DOC is filled from the
        /// adjustment's NumProcesso in Append.
        /// </summary>
        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var item in registros)
            {
                // Only elements of type List<PisCofinsM220> are written; other elements and nulls
                // are ignored.
                List<PisCofinsM220> myM220s = item as List<PisCofinsM220>;
                if (myM220s != null)
                {
                    foreach (var m220 in myM220s)
                    {
                        _indicadorAjuste.Value = m220.IndTipoAjusteId;
                        _valorAjuste.Value = m220.ValorAjuste;
                        _codigoAjuste.Value = m220.CodAjuste;
                        _numeroDocumento.Value = m220.NumProcesso;
                        _descricaoAjuste.Value = m220.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = m220.DataReferencia;

                        AppendLine(stringBuilder);

                        foreach (var registro in _registrosFilhos)
                        {
                            // The M225 list is wrapped in a one-element list. A child that
                            // iterates the sequence therefore receives the whole M225 list as a
                            // single element, matching the List<T> casts the sibling writers here
                            // use. Passing it unwrapped would hand over the individual entries
                            // instead.
                            registro.Append(stringBuilder, new List<object> { m220.RegistrosM225 });
                        }
                    }
                }
            }
        }

        #endregion
    }
}
