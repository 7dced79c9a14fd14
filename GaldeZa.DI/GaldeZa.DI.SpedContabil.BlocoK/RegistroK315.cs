/*
 * Writes the K315 counterpart lines under one K310 holder-company row. The parent passes that row
 * as first key, and each counterpart in the store whose EmpresaDetentoraId equals its Id becomes a
 * line of company code, account code, eliminated value and indicator. It takes no children, so the
 * nesting begun by K300 ends here.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    public class RegistroK315 : Registro, IRegistroFilho
    {
        #region Atributos
        private IContabilStore _contabilStore;
        private readonly Numerico EMP_COD_CONTRA = new Numerico("EMP_COD_CONTRA", 4, true);
        private readonly Alpha COD_CONTRA = new Alpha("COD_CONTRA", 255);
        private readonly Numerico VALOR = new Numerico("VALOR ", 19, true, false, 2);
        private readonly Alpha IND_VALOR = new Alpha("IND_VALOR", 1);
        #endregion

        #region Construtor

        public RegistroK315(IContabilStore contabilStore) : base("K315")
        {
            _contabilStore = contabilStore;
            AddFields();
        }
        #endregion

        #region Métodos privados

        private void AddFields()
        {
            AddField(EMP_COD_CONTRA);
            AddField(COD_CONTRA);
            AddField(VALOR);
            AddField(IND_VALOR);
        }
        #endregion

        #region Métodos Públicos
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Any other key type, or no key at all, leaves this null and nothing is written.
            var empresaDetentoraK310 = chaveRegistroSuperior.FirstOrDefault() as ConglomeradoEconomicoEmpresaDetentoraK310;
            if (empresaDetentoraK310 == null)
            {
                return;
            }
            // Where is lazy: the store collection is filtered as the foreach runs, scanning all
            // counterparts once per holder row.
            var registros = _contabilStore.ConglomeradoEconomicoEmpresaContraparteK315s.Where(c => c.EmpresaDetentoraId == empresaDetentoraK310.Id);
            foreach (var empresaContraparteK315 in registros)
            {
                EMP_COD_CONTRA.Value = empresaContraparteK315.CodigoDaEmpresa;
                COD_CONTRA.Value = empresaContraparteK315.CodigoDaConta;
                VALOR.Value = empresaContraparteK315.ValorEliminado;
                IND_VALOR.Value = empresaContraparteK315.SituacaoEliminado;
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.IEnumerable<object> registros)
        {
        }
        #endregion
    }
}
