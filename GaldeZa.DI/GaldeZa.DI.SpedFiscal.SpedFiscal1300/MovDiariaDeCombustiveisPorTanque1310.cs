using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;


namespace GaldeZa.DI.SpedFiscal.SpedFiscal1300
{
    /// <summary>
    /// Registro que guarda os dados do Registro 1310 no banco de dados
    /// </summary>
    public class MovDiariaDeCombustiveisPorTanque1310 : TableAdapter
    {
        #region Definition
        /// <summary>
        /// Class to reference Table definitions
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Tabela que guarda os valores
            /// </summary>
            public static readonly string TableName = "MovDiariaDeCombustiveisPorTanque1310";
        }
        
        /// <summary>
        /// Classe que guarda o nome das propriedades
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Guarda o nome da propriedade Id
            /// </summary>
            public static readonly string Id = "Id";
            /// <summary>
            /// Guarda o nome da propriedade Registro1300Id
            /// </summary>
            public static readonly string Registro1300Id = "Registro1300Id";
            /// <summary>
            /// Guarda o nome da propriedade NumeroDoTanque
            /// </summary>
            public static readonly string NumeroDoTanque = "NumeroDoTanque";
            /// <summary>
            /// Guarda o nome da propriedade EstoqueInicialDia
            /// </summary>
            public static readonly string EstoqueInicialDia = "EstoqueInicialDia";
            /// <summary>
            /// Guarda o nome da propriedade VolumeRecebidoDia
            /// </summary>
            public static readonly string VolumeRecebidoDia = "VolumeRecebidoDia";
            /// <summary>
            /// Guarda o nome da propriedade VolumeDisponivel
            /// </summary>
            public static readonly string VolumeDisponivel = "VolumeDisponivel";
            /// <summary>
            /// Guarda o nome da propriedade VolumeTotalDeSaida
            /// </summary>
            public static readonly string VolumeTotalDeSaida = "VolumeTotalDeSaida";
            /// <summary>
            /// Guarda o nome da propriedade EstoqueEscritural
            /// </summary>
            public static readonly string EstoqueEscritural = "EstoqueEscritural";
            /// <summary>
            /// Guarda o nome da propriedade ValorDaPerda
            /// </summary>
            public static readonly string ValorDaPerda = "ValorDaPerda";
            /// <summary>
            /// Guarda o nome da propriedade ValorDoGanho
            /// </summary>
            public static readonly string ValorDoGanho = "ValorDoGanho";
            /// <summary>
            /// Guarda o nome da propriedade VolumeAferido
            /// </summary>
            public static readonly string VolumeAferido = "VolumeAferido";
            /// <summary>
            /// Guarda o nome da propriedade CapacidadeDoTanque
            /// </summary>
            public static readonly string CapacidadeDoTanque = "CapacidadeDoTanque";
        }
        
        /// <summary>
        /// Child 1320 records of this tank. The list starts empty, so AoSalvar and AoRemover can
        /// iterate it right away. LoadVolumeDeVendas1320S replaces the whole list, which drops any
        /// unsaved children held here.
        /// </summary>
        public List<VolumeDeVendas1320> VolumeDeVendas1320S { get; set; } = new List<VolumeDeVendas1320>();
        
        /// <summary>
        /// Descricoes dos campos
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string Id = "Id";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string Registro1300Id = "Registro1300Id";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string NumeroDoTanque = "Número Do Tanque";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string EstoqueInicialDia = "Estoque no Início do Dia";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string VolumeRecebidoDia = "Volume Recebido no Dia (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string VolumeDisponivel = "Volume Disponível (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string VolumeTotalDeSaida = "Volume Total De Saída (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string EstoqueEscritural = "Estoque Escritural (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string ValorDaPerda = "Valor Da Perda (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string ValorDoGanho = "Valor Do Ganho (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string VolumeAferido = "Volume Aferido no Tanque (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string CapacidadeDoTanque = "Capacidade do Tanque (L)";
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Salvar treats an Id greater than zero as an existing row and any other value as a new
        /// one.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Registro1300Id = new TableAdapterField(FieldsName.Registro1300Id, FieldsDescription.Registro1300Id, DbType.Int32);
        /// <summary>
        /// This is a text column of length 3, unlike the Int32 columns around it, so leading zeros
        /// in the tank number are kept.
        /// </summary>
        private readonly TableAdapterField m_NumeroDoTanque = new TableAdapterField(FieldsName.NumeroDoTanque, FieldsDescription.NumeroDoTanque, 3);
        /// <summary>
        /// The volume columns are decimals with precision 19 and scale 3, so litres are stored to
        /// three decimal places, for example 1234.567.
        /// </summary>
        private readonly TableAdapterField m_EstoqueInicialDia = new TableAdapterField(FieldsName.EstoqueInicialDia, FieldsDescription.EstoqueInicialDia, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeRecebidoDia = new TableAdapterField(FieldsName.VolumeRecebidoDia, FieldsDescription.VolumeRecebidoDia, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeDisponivel = new TableAdapterField(FieldsName.VolumeDisponivel, FieldsDescription.VolumeDisponivel, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeTotalDeSaida = new TableAdapterField(FieldsName.VolumeTotalDeSaida, FieldsDescription.VolumeTotalDeSaida, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_EstoqueEscritural = new TableAdapterField(FieldsName.EstoqueEscritural, FieldsDescription.EstoqueEscritural, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_ValorDaPerda = new TableAdapterField(FieldsName.ValorDaPerda, FieldsDescription.ValorDaPerda, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_ValorDoGanho = new TableAdapterField(FieldsName.ValorDoGanho, FieldsDescription.ValorDoGanho, DbType.Decimal, 19, 3);
        private readonly TableAdapterField m_VolumeAferido = new TableAdapterField(FieldsName.VolumeAferido, FieldsDescription.VolumeAferido, DbType.Decimal, 19, 3);
        /// <summary>
        /// This column is stored as Int32 even though the property exposes Decimal; see the
        /// conversion in CapacidadeDoTanque.
        /// </summary>
        private readonly TableAdapterField m_CapacidadeDoTanque = new TableAdapterField(FieldsName.CapacidadeDoTanque, FieldsDescription.CapacidadeDoTanque, DbType.Int32);
        #endregion
        
        #region Constructor
        /// <summary>
        /// Constructor of the Class !Don't use the New New to create an instance.
        /// Use OpenSingle, OpenBookMark or Find methods to retrieve the instance back from database
        /// </summary>
        public MovDiariaDeCombustiveisPorTanque1310() : base(Definition.TableName, false)
        {
            // Children are saved after the parent row is added or updated, so the parent's Id can
            // be stamped on them first.
            base.OnAfterAdd += new TableAdapterEventHandler(AoSalvar);
            base.OnAfterUpdate += new TableAdapterEventHandler(AoSalvar);
            // Children are removed before the parent row, so no 1320 row is left pointing at a
            // removed 1310 Id.
            base.OnBeforeRemove += new TableAdapterEventHandler(AoRemover);
        }
        
        /// <summary>
        /// Gives every child this record's Id and then saves each one. Each child's Salvar chooses
        /// insert or update by its own Id, so saving the parent again updates children already
        /// stored instead of adding them twice.
        /// </summary>
        void AoSalvar(object sender, TableAdapterEventArgs e)
        {
            VolumeDeVendas1320S.ForEach((c) => { c.Registro1310Id = Id; });
            VolumeDeVendas1320S.ForEach((c) => { c.Salvar(); });
        }
        /// <summary>
        /// Reloads the children from the database before removing them, so rows stored under this
        /// Id are removed even if the list was never loaded. Children that exist only in memory are
        /// discarded, not removed.
        /// </summary>
        void AoRemover(object sender, TableAdapterEventArgs e)
        {
            LoadFilhos();
            VolumeDeVendas1320S.ForEach((c) => { c.Remove(); });
        }

        #endregion
        #region Methods
        /// <summary>
        /// Loads every child collection of this record, which here is only the 1320 volumes.
        /// </summary>
        public void LoadFilhos()
        {
            LoadVolumeDeVendas1320S();
        }
        public void LoadVolumeDeVendas1320S()
        {
            // Fetches the 1320 rows whose Registro1310Id equals this Id. The result replaces the
            // list instead of being merged into it.
            this.VolumeDeVendas1320S = DBGaldeZa.GetAll<VolumeDeVendas1320>(new KeyValuePair<string, object>(VolumeDeVendas1320.FieldsName.Registro1310Id, this.Id));
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets|Sets the value of Id <para/>
        /// </summary>
        
        public Int32 Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of Registro1300Id <para/>
        /// </summary>
        
        public Int32 Registro1300Id
        {
            get
            {
                return m_Registro1300Id.GetInt32();
            }
            set
            {
                m_Registro1300Id.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of NumeroDoTanque <para/>
        /// </summary>
        
        public String NumeroDoTanque
        {
            get
            {
                return m_NumeroDoTanque.GetString();
            }
            set
            {
                m_NumeroDoTanque.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of EstoqueInicialDia <para/>
        /// </summary>
        
        public Decimal EstoqueInicialDia
        {
            get
            {
                return m_EstoqueInicialDia.GetDecimal();
            }
            set
            {
                m_EstoqueInicialDia.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of VolumeRecebidoDia <para/>
        /// </summary>
        
        public Decimal VolumeRecebidoDia
        {
            get
            {
                return m_VolumeRecebidoDia.GetDecimal();
            }
            set
            {
                m_VolumeRecebidoDia.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of VolumeDisponivel <para/>
        /// </summary>
        
        public Decimal VolumeDisponivel
        {
            get
            {
                return m_VolumeDisponivel.GetDecimal();
            }
            set
            {
                m_VolumeDisponivel.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of VolumeTotalDeSaida <para/>
        /// </summary>
        
        public Decimal VolumeTotalDeSaida
        {
            get
            {
                return m_VolumeTotalDeSaida.GetDecimal();
            }
            set
            {
                m_VolumeTotalDeSaida.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of EstoqueEscritural <para/>
        /// </summary>
        
        public Decimal EstoqueEscritural
        {
            get
            {
                return m_EstoqueEscritural.GetDecimal();
            }
            set
            {
                m_EstoqueEscritural.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of ValorDaPerda <para/>
        /// </summary>
        
        public Decimal ValorDaPerda
        {
            get
            {
                return m_ValorDaPerda.GetDecimal();
            }
            set
            {
                m_ValorDaPerda.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of ValorDoGanho <para/>
        /// </summary>
        
        public Decimal ValorDoGanho
        {
            get
            {
                return m_ValorDoGanho.GetDecimal();
            }
            set
            {
                m_ValorDoGanho.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of VolumeAferido <para/>
        /// </summary>
        
        public Decimal VolumeAferido
        {
            get
            {
                return m_VolumeAferido.GetDecimal();
            }
            set
            {
                m_VolumeAferido.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of CapacidadeDoTanque <para/>
        /// </summary>
        
        public Decimal CapacidadeDoTanque
        {
            get
            {
                // The column is Int32 and the value is widened to Decimal, so callers can compare
                // capacity directly with the decimal volumes.
                return (Decimal)m_CapacidadeDoTanque.GetInt32();
            }
            set
            {
                m_CapacidadeDoTanque.Value = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Derives the two computed volumes, so EstoqueInicialDia, VolumeRecebidoDia and
        /// VolumeTotalDeSaida must be set first. For example, 1000.000 plus 5000.000 gives a
        /// VolumeDisponivel of 6000.000, and subtracting a VolumeTotalDeSaida of 4500.000 gives an
        /// EstoqueEscritural of 1500.000. ValorDaPerda, ValorDoGanho and VolumeAferido are left as
        /// they are.
        /// </summary>
        public void CalcularLinha()
        {
            this.VolumeDisponivel  = this.EstoqueInicialDia + this.VolumeRecebidoDia;
            // This must run after the line above, because it reads the VolumeDisponivel just
            // computed. The result goes negative when the outputs exceed the available volume, and
            // nothing here rejects that.
            this.EstoqueEscritural = this.VolumeDisponivel - this.VolumeTotalDeSaida;
        }
        /// <summary>
        /// Inserts when Id is zero or negative and updates otherwise.
        /// </summary>
        public void Salvar()
        {
            if(this.Id > 0)
            {
                this.StateRecord = eState.Update;
            }
            else
            {
                this.StateRecord = eState.New;
            }
            DBGaldeZa.Save(this);
            // The state is reset only after Save returns. If Save throws, StateRecord stays at
            // Update or New.
            this.StateRecord = eState.Perhaps;
        }
    }
}
