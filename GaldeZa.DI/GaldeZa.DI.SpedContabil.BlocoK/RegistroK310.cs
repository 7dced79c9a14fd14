/*
 * Writes, beneath one K300 balance, a K310 line for each holder-company row in the store whose
 * SaldoContaConsolidadaId equals that balance's Id. After each such line it lets its own children
 * write their lines for that row. It sits between K300, which supplies the balance as first key,
 * and K315, which receives each K310 row as its key.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    public class RegistroK310 : Registro, IRegistroFilho
    {
        #region Atributos
        private IContabilStore _contabilStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Numerico EMP_COD_PARTE = new Numerico("EMP_COD_PARTE", 4, true);
        private readonly Numerico VALOR = new Numerico("VALOR", 19, true, false, 2);
        private readonly Alpha IND_VALOR = new Alpha("IND_VALOR", 1);
        #endregion

        #region Construtor
        public RegistroK310(IContabilStore contabilStore, List<IRegistroFilho> registrosFilhos) : base("K310")
        {
            _contabilStore = contabilStore;
            _registrosFilhos = registrosFilhos;
            _registrosFilhos.ForEach(c => { Registros.Add(c); });
            AddFileds();

        }

        #endregion

        #region Métodos privados

        private void AddFileds()
        {
            AddField(EMP_COD_PARTE);
            AddField(VALOR);
            AddField(IND_VALOR);
        }
        #endregion

        #region Métodos Públicos
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A first key that is absent or not a ConglomeradoEconomicoSaldoContaK300 ends the
            // call with no output.
            var saldoContaK300 = chaveRegistroSuperior.FirstOrDefault() as ConglomeradoEconomicoSaldoContaK300;
            if (saldoContaK300 == null)
            {
                return;
            }
            // Example: for a balance with Id 7, only rows with SaldoContaConsolidadaId 7 are
            // written, each immediately followed by its children's lines.
            foreach (var empresaDetentoraK310 in _contabilStore.ConglomeradoEconomicoEmpresaDetentoraK310s
                .Where(c => c.SaldoContaConsolidadaId == saldoContaK300.Id))
            {
                EMP_COD_PARTE.Value = empresaDetentoraK310.CodigoEmpresaConsolidada;
                VALOR.Value = empresaDetentoraK310.ValorEliminado;
                IND_VALOR.Value = empresaDetentoraK310.SituacaoEliminado;
                AppendLine(stringBuilder);
                // The K310 row, not the balance, is passed down, so children match on this row's
                // Id.
                foreach (var registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, empresaDetentoraK310);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
        #endregion
    }
}
