/*
 * Persists one SPED Contábil configuration row: the entity, the start and end dates, a prior-DRE
 * date range with its flag, and several generation options. Each property reads its
 * TableAdapterField through a typed getter and writes by assigning Value, so the fields hold all
 * the state. The constructor attaches one validation handler to both OnBeforeAdd and
 * OnBeforeUpdate. A record that lacks an entity or a date, or whose dates fall in different years,
 * therefore raises an exception before it is added or updated. The copy constructor runs the
 * default constructor first, so a copy is validated the same way.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.Data;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Configurações do SPED Contábil
    /// </summary>
    public class SpedContabilSetting : TableAdapter
    {

        #region Campos

        /// <summary>
        /// Key column, and the only field declared with extra arguments; every other field passes
        /// just its name, description and DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11,0, true, true);
        /// <summary>
        /// readonly fixes only which TableAdapterField object this member refers to; its stored
        /// value still changes through Value, just as in the fields not marked readonly.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_RegistroI075 = new TableAdapterField(FieldsName.RegistroI075, FieldsDescription.RegistroI075, DbType.Int32);
        /// <summary>
        /// Stored and exposed as Int32, whereas the option flags DefinirDataDreAnterior,
        /// GerarSomenteContasComSaldo and ConsiderarCodigoContaDRE use DbType.Boolean.
        /// </summary>
        private TableAdapterField m_GerarCentroCusto = new TableAdapterField(FieldsName.GerarCentroCusto, FieldsDescription.GerarCentroCusto, DbType.Int32);
        private TableAdapterField m_DefinirDataDreAnterior = new TableAdapterField(FieldsName.DefinirDataDreAnterior, FieldsDescription.DefinirDataDreAnterior, DbType.Boolean);
        /// <summary>
        /// The prior-DRE dates are separate columns but take FieldsDescription.DataInicial and
        /// DataFinal as descriptions, so they carry the same description strings as the main
        /// period; the save validation does not check them.
        /// </summary>
        private readonly TableAdapterField m_DataInicialDreAnterior = new TableAdapterField(FieldsName.DataInicialDreAnterior, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinalDreAnterior = new TableAdapterField(FieldsName.DataFinalDreAnterior, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_GerarSomenteContasComSaldo = new TableAdapterField(FieldsName.GerarSomenteContasComSaldo, FieldsDescription.GerarSomenteContasComSaldo, DbType.Boolean);
        /// <summary>
        /// Holds an id as Int32; nothing in this class checks it against another table.
        /// </summary>
        private readonly TableAdapterField m_FormaDaEscrituracaoContabilId = new TableAdapterField(FieldsName.FormaDaEscrituracaoContabilId, FieldsDescription.FormaDaEscrituracaoContabilId, DbType.Int32);
        private TableAdapterField m_ConsiderarCodigoContaDRE = new TableAdapterField(FieldsName.ConsiderarCodigoContaDRE, FieldsDescription.ConsiderarCodigoContaDRE, DbType.Boolean);
        #endregion
        /// <summary>
        /// Estrutura do objeto
        /// </summary>
        public struct Definiton
        {
            /// <summary>
            /// Nome da tabela na persistencia
            /// </summary>
            public static readonly string TableName = "SpedContabilSetting";
        }

        /// <summary>
        /// Campos na persistencia
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Id
            /// </summary>
            public static readonly string Id = "Id";
            /// <summary>
            /// EntidadeId
            /// </summary>
            public static readonly string EntidadeId = "EntidadeId";
            /// <summary>
            /// DataInicial
            /// </summary>
            public static readonly string DataInicial = "DataInicial";
            /// <summary>
            /// DataFinal
            /// </summary>
            public static readonly string DataFinal = "DataFinal";
            /// <summary>
            /// RegistroI075
            /// </summary>
            public static readonly string RegistroI075 = "RegistroI075";
            /// <summary>
            /// GerarCentroCusto
            /// </summary>
            public static readonly string GerarCentroCusto = "GerarCentroCusto";
            /// <summary>
            /// Column names for the prior-DRE fields; as with every entry here, the string equals
            /// the property name.
            /// </summary>
            public static readonly string DefinirDataDreAnterior = "DefinirDataDreAnterior";
            public static readonly string DataInicialDreAnterior = "DataInicialDreAnterior";
            public static readonly string DataFinalDreAnterior = "DataFinalDreAnterior";
            /// <summary>
            /// GerarSomenteContasComSaldo
            /// </summary>
            public static readonly string GerarSomenteContasComSaldo = "GerarSomenteContasComSaldo";
            /// <summary>
            /// Forma da escrituração Contabil
            /// </summary>
            public static readonly string FormaDaEscrituracaoContabilId = "FormaDaEscrituracaoContabilId";
            /// <summary>
            /// Considerar código da conta na DRE
            /// </summary>
            public static readonly string ConsiderarCodigoContaDRE = "ConsiderarCodigoContaDRE";

        }

        /// <summary>
        /// Descrição dos campos na persistencia
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Id
            /// </summary>
            public static readonly string Id = "Nº";
            /// <summary>
            /// EntidadeId
            /// </summary>
            public static readonly string EntidadeId = "Nome da Entidade";
            /// <summary>
            /// DataInicial
            /// </summary>
            public static readonly string DataInicial = "Data de Inicio";
            /// <summary>
            /// DataFinal
            /// </summary>
            public static readonly string DataFinal = "Data de Término";
            /// <summary>
            /// RegistroI075
            /// </summary>
            public static readonly string RegistroI075 = "RegistroI075";
            /// <summary>
            /// Gerar Centro de Custo
            /// </summary>
            public static readonly string GerarCentroCusto = "Gerar Centro de Custo";
            /// <summary>
            /// Description for DefinirDataDreAnterior; it repeats the column name instead of giving
            /// a readable label like the entries above.
            /// </summary>
            public static readonly string DefinirDataDreAnterior = "DefinirDataDreAnterior";
            public static readonly string DataInicialDreAnterior = "DataInicialDreAnterior";
            public static readonly string DataFinalDreAnterior = "DataFinalDreAnterior";
            /// <summary>
            /// Gerar Somente Contas com Saldo
            /// </summary>
            public static readonly string GerarSomenteContasComSaldo = "GerarSomenteContasComSaldo";
            /// <summary>
            /// Forma da escrituração Contabil
            /// </summary>
            public static readonly string FormaDaEscrituracaoContabilId = "FormaDaEscrituracaoContabilId";
            /// <summary>
            /// Considerar código da conta na DRE
            /// </summary>
            public static readonly string ConsiderarCodigoContaDRE = "ConsiderarCodigoContaDRE";
        }

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public SpedContabilSetting() : base(Definiton.TableName, false)
        {
            // One handler serves both events, so inserts and updates are held to the same rules.
            OnBeforeAdd += SpedContabilSetting_OnBeforeSave;
            OnBeforeUpdate += SpedContabilSetting_OnBeforeSave;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws, so only one message is
        /// reported even if several values are missing; DateTime.MinValue is treated as a blank
        /// date.
        /// </summary>
        private void SpedContabilSetting_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            // Zero and negative ids both count as no entity.
            if (EntidadeId <= 0)
            {
                throw new Exception("A entidade não pode ser em branco.");
            }
            else
                if (DataInicial == DateTime.MinValue)
            {
                throw new Exception("A Data inicial não pode ser em branco.");
            }
            else
                    if (DataFinal == DateTime.MinValue)
            {
                throw new Exception("A Data Final não pode ser em branco.");
            }
            else
                        if (DataFinal.Year != DataInicial.Year)
            {
                // Only the Year parts are compared: a period from March to November of one year
                // passes, while one starting in December and ending in January of the next is
                // rejected however few days it spans.
                throw new Exception("O Periodo de datas devem estar dentro do mesmo mês.");
            }
            
        }
        /// <summary>
        /// Construtor do SpedContabilSetting copiando outro SpedContabilSetting
        /// </summary>
        public  SpedContabilSetting(SpedContabilSetting spedContabilSetting) : this()
        {
            // this() runs first, so the save handlers are attached before CopyBy fills the values,
            // and the copy is validated on add or update like any new setting.
            CopyBy(spedContabilSetting);
        }
        #endregion
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            // Like every property here, the getter converts through the field's typed accessor and
            // the setter assigns Value directly.
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        /// <summary>
        /// EntidadeId
        /// </summary>
        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }
        /// <summary>
        /// DataInicial
        /// </summary>
        public DateTime DataInicial
        {
            get => m_DataInicial.GetDateTime();
            set => m_DataInicial.Value = value;
        }
        /// <summary>
        /// DataFinal
        /// </summary>
        public DateTime DataFinal
        {
            get => m_DataFinal.GetDateTime();
            set => m_DataFinal.Value = value;
        }
        /// <summary>
        /// RegistroI075
        /// </summary>
        public int RegistroI075
        {
            get => m_RegistroI075.GetInt32();
            set => m_RegistroI075.Value = value;
        }
        /// <summary>
        /// GerarCentroCusto
        /// </summary>
        public int GerarCentroCusto
        {
            get => m_GerarCentroCusto.GetInt32();
            set => m_GerarCentroCusto.Value = value;
        }
        /// <summary>
        /// Flag stored next to the prior-DRE date range; this class only stores it and does not tie
        /// it to the two dates.
        /// </summary>
        public bool DefinirDataDreAnterior
        {
            get => m_DefinirDataDreAnterior.GetBoolean();
            set => m_DefinirDataDreAnterior.Value = value;
        }
        public DateTime DataInicialDreAnterior
        {
            get => m_DataInicialDreAnterior.GetDateTime();
            set => m_DataInicialDreAnterior.Value = value;
        }
        public DateTime DataFinalDreAnterior
        {
            get => m_DataFinalDreAnterior.GetDateTime();
            set => m_DataFinalDreAnterior.Value = value;
        }
        /// <summary>
        /// GerarSomenteContasComSaldo
        /// </summary>
        public bool GerarSomenteContasComSaldo
        {
            // Boolean option read through GetBoolean, like DefinirDataDreAnterior and
            // ConsiderarCodigoContaDRE.
            get => m_GerarSomenteContasComSaldo.GetBoolean();
            set => m_GerarSomenteContasComSaldo.Value = value;
        }
        /// <summary>
        /// FormaDaEscrituracaoContabilId
        /// </summary>
        public int FormaDaEscrituracaoContabilId
        {
            // Read as Int32 like the other ids; the save validation does not cover it.
            get => m_FormaDaEscrituracaoContabilId.GetInt32();
            set => m_FormaDaEscrituracaoContabilId.Value = value;
        }
        /// <summary>
        /// ConsiderarCodigoContaDRE
        /// </summary>
        public bool ConsiderarCodigoContaDRE
        {
            get => m_ConsiderarCodigoContaDRE.GetBoolean();
            set => m_ConsiderarCodigoContaDRE.Value = value;
        }

    }
}
