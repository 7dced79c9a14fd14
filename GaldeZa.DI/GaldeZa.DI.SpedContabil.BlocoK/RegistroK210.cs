/*
 * Writes the K210 lines that belong to one K200 account. The parent passes its account as the
 * first key, and every mapping in the store whose PlanoDeContaId equals that account's Id becomes
 * one line holding a company code and that company's account code.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    public class RegistroK210 : Registro, IRegistroFilho
    {
        #region Atributos
        private IContabilStore _contabilStore;
        private readonly Numerico COD_EMP = new Numerico("COD_EMP",4,true);
        private readonly Alpha COD_CTA_EMP = new Alpha("COD_CTA_EMP",255);
        #endregion

        #region Construtor
        public RegistroK210(IContabilStore contabilStore) : base("K210")
        {
            _contabilStore = contabilStore;
            AddFields();
        }
        #endregion

        #region Métodos privados

        private void AddFields()
        {
            AddField(COD_EMP);
            AddField(COD_CTA_EMP);
        }
        #endregion

        #region Métodos Públicos
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first key is read; a missing key, or one of another type, yields null
            // through as, and nothing is written.
            var planoDeConta = chaveRegistroSuperior.FirstOrDefault() as ConglomeradoEconomicoPlanoDeContaK200;
            if (planoDeConta == null)
            {
                return;
            }
            // The whole mapping collection is scanned once per parent account; an account with no
            // matching mappings writes no lines.
            var mapeamentos = _contabilStore.ConglomeradoEconomicoMapeamentoPlanoDeContaK210s.Where(c => c.PlanoDeContaId == planoDeConta.Id);
            foreach (var mapeamento in mapeamentos)
            {
                COD_EMP.Value = mapeamento.CodigoDaEmpresa;
                COD_CTA_EMP.Value = mapeamento.CondigoDaConta;
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
        #endregion
    }
}
