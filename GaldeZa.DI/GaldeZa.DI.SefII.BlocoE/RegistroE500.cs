/*
 * Writes one E500 line holding the store's start and end dates, then passes the store's
 * non-cancelled movements to the child records, so the child lines follow the parent line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.@base;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE500 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", isMandatory: true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", isMandatory: true);

        public RegistroE500(IStoreSef storeSef) : base("E500")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Cancelled movements are removed once here, and the resulting list is given to every
            // child record.
            var movimentos = _storeSef.Movimentos.SomenteNaoCancelados().ToList();

            _dataInicial.Value = _storeSef.DataInicio;
            _dataFinal.Value = _storeSef.DataFinal;

            // The parent line is written before the children are called, so it comes first in the
            // output.
            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, movimentos);
        }

        /// <summary>
        /// The constructor does not set this property, so it must be assigned before Append runs.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
