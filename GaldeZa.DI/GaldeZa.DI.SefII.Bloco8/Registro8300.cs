/*
 * Writes the opening line of record 8300 and then hands off to its child records. Append reads the
 * movement list and the period dates from the shared IStoreSef and derives IND_QCC from whether
 * that list is empty. It writes its own line, then passes the same list to RegistroFilhos.Append.
 * RegistroFilhos must be assigned before Append runs, because it is used without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Abertura do registro 8300 e de seus registros filhos
    /// </summary>
    public class Registro8300 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _indConteudo = new Numerico("IND_QCC", 1, true, false, 0);

        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);

        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);

        public Registro8300(IStoreSef storeSef) : base("8300")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indConteudo);
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = _storeSef.Movimentos;
            // Example: an empty Movimentos list gives IND_QCC = 1, while a list with any movement
            // gives 0.
            _indConteudo.Value = movimentos.IsEmpty() ? (short)1 : (short)0;
            _dataInicial.Value = _storeSef.DataInicio;
            _dataFinal.Value = _storeSef.DataFinal;

            // The parent line is written before the children, so it comes ahead of their lines in
            // the output.
            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, movimentos);
        }

        /// <summary>
        /// Assigned by whoever builds the record tree. Append dereferences it directly.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
