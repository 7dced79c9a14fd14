/*
 * Writes SPED Fiscal record 0460, one line for each fiscal-entry observation that belongs to the
 * current establishment. The Estabelecimento overload stores the establishment and then calls the
 * override. The override filters InformacoesLancamentoFiscais by that establishment's Codigo,
 * loads COD_OBS and TXT for each match, and emits one line per match.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0460 : Registro, IRegistroEstabelecimento
    {
        #region Fields
        private readonly IFiscalStore _storeFiscal;
        private readonly Alpha _codigoObs = new Alpha("COD_OBS", 6);
        private readonly Alpha _texto = new Alpha("TXT", 255);

        /// <summary>
        /// This field is set only by Append(stringBuilder, estabelecimento); it must be set before
        /// the override runs, because the filter reads its Codigo.
        /// </summary>
        private Estabelecimento _estabelecimento;
        #endregion

        #region Construtores
        public Registro0460(IFiscalStore fiscalStore) : base("0460")
        {
            _storeFiscal = fiscalStore;

            //Configurar campos a fazerem parte do registro
            AddFields();
        }
        #endregion

        private void AddFields()
        {
            AddField(_codigoObs);
            AddField(_texto);
        }

        /// <summary>
        /// The two Alpha fields are reused for every line: each iteration overwrites their values,
        /// and then AppendLine writes the current contents. No matching observations means no lines
        /// are written.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            //Para cada observação
            this._storeFiscal.InformacoesLancamentoFiscais.Where(c => c.EstabelecimentoId == this._estabelecimento.Codigo).ToList().ForEach(a =>
            {
                this._codigoObs.Value = a.Codigo;
                // Symbols are removed by NoSimbols first, and only then are leading and trailing
                // whitespace trimmed, so any spaces left around a removed symbol are trimmed as
                // well.
                this._texto.Value = a.Texto.NoSimbols().TrimStart().TrimEnd();

                this.AppendLine(stringBuilder);
            });
        }

        /// <summary>
        /// Stores the establishment and then calls the override with no parent key, so
        /// chaveRegistroSuperior is empty in that call.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
