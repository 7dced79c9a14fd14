/*
 * Runs sp_EncerraPeriodo for a period only after checks chosen by Processo. Fechado runs the
 * closing checks and Aberto runs the reopening checks. Each check loads the ApuracaoPeriodo keyed
 * by PeriodoApuracao. It throws before the base call if the period already has that status or
 * fails its last-period test. Computador and Usuario are filled once in the constructor; Execute
 * does not refresh them.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Users;
using System;
using System.Text;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.Script
{
    public class sp0003_EncerraPeriodo : GaldeZaStoredProcedure
    {
        public sp0003_EncerraPeriodo(): base("sp_EncerraPeriodo", new[] { "sp0003_EncerraPeriodo" })
        {
            SetDefaulValue();
        }

        #region FieldDefinition
        public struct FieldsName
        {
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Processo = "Processo";
        }
        #endregion

        #region Properties
        /// <summary>
        /// These fields pass null as their description, unlike most other wrappers here.
        /// </summary>
        Obberel.DI.TableAdapterField m_PeriodoApuracao = new Obberel.DI.TableAdapterField(FieldsName.PeriodoApuracao, null, System.Data.DbType.Int32);
        public int PeriodoApuracao
        {
            get { return m_PeriodoApuracao.GetInt32(); }
            set { m_PeriodoApuracao.Value = value; }
        }

        Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        Obberel.DI.TableAdapterField m_Processo = new Obberel.DI.TableAdapterField(FieldsName.Processo, null, System.Data.DbType.Int32);
        /// <summary>
        /// Stored as the enum's integer value and cast back on read, so any stored number comes
        /// back even if no enum member has it.
        /// </summary>
        public StatusPeriodoEnum Processo
        {
            get { return (StatusPeriodoEnum)m_Processo.GetInt32(); }
            set { m_Processo.Value = (int)value; }
        }

        #endregion

        public void SetDefaulValue()
        {
            Computador = System.Environment.MachineName;
            User uses = new User(Connection.Instance.ConnectionParameter.CompanyDb);
            // Usuario is set only when the lookup by user name succeeds. Otherwise it keeps its
            // earlier value.
            if (uses.GetByKey(Connection.Instance.ConnectionParameter.UserName))
            {
                Usuario = uses.InternalK;
            }
        }

        private void ValidField()
        {
            // Any Processo other than Fechado or Aberto skips both checks and goes straight to the
            // base call.
            if (Processo == StatusPeriodoEnum.Fechado)
            {
                ValidFieldEncerramento();
            }

            if (Processo == StatusPeriodoEnum.Aberto)
            {
                ValidFieldReabertura();
            }
        }

        private void ValidFieldReabertura()
        {
            // Reopening throws if the stored period is already Aberto. It also throws if
            // IsLastPeriodClosed rejects the period for its own Entidade and Imposto.
            var apuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(PeriodoApuracao, "Período Apuracao");
            if (apuracao.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                throw new Exception("Para reabrir o Período de Apuração é necessário que o periodo esteja fechado.");
            }

            if (!apuracao.IsLastPeriodClosed(apuracao.Entidade, apuracao.Imposto, PeriodoApuracao))
            {
                throw new Exception("Existem período superiores a esse aberto.");
            }
           
        }

        private void ValidFieldEncerramento()
        {
            // Closing mirrors reopening: a period already Fechado throws, and so does one that
            // IsLastPeriodOpen rejects.
            var apuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(PeriodoApuracao, "Período de Apuração");
            if (apuracao.StatusEnum == StatusPeriodoEnum.Fechado)
            {
                throw new Exception("Para encerrar o Período de Apuração é necessário que o periodo esteja em aberto.");
            }
            if (!apuracao.IsLastPeriodOpen(apuracao.Entidade, apuracao.Imposto, PeriodoApuracao))
            {
                throw new Exception("O Período de Apuração é inválido.");
            }   
        }

        public override bool Execute(bool withResult = true)
        {
            // Each failed check throws, so the base Execute never runs for a rejected change.
            ValidField();

            return base.Execute(withResult);

        }




    }
}
