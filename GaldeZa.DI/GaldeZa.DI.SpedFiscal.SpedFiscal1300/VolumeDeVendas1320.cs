using Obberel.DI;
using System;
using System.Data;


namespace GaldeZa.DI.SpedFiscal.SpedFiscal1300
{
    /// <summary>
    /// Registro que guarda os dados do Registro 1320 no banco de dados
    /// </summary>
    public class VolumeDeVendas1320 : TableAdapter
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
            public static readonly string TableName = "VolumeDeVendas1320";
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
            /// Guarda o nome da propriedade Registro1310Id
            /// </summary>
            public static readonly string Registro1310Id = "Registro1310Id";
            /// <summary>
            /// Guarda o nome da propriedade NumDoBico
            /// </summary>
            public static readonly string NumDoBico = "NumDoBico";
            /// <summary>
            /// Guarda o nome da propriedade NumDaIntervencao
            /// </summary>
            public static readonly string NumDaIntervencao = "NumDaIntervencao";
            /// <summary>
            /// Guarda o nome da propriedade MotivoDaIntervencao
            /// </summary>
            public static readonly string MotivoDaIntervencao = "MotivoDaIntervencao";
            /// <summary>
            /// Guarda o nome da propriedade NomeDoInterventor
            /// </summary>
            public static readonly string NomeDoInterventor = "NomeDoInterventor";
            /// <summary>
            /// Guarda o nome da propriedade CnpjDaEmpresa
            /// </summary>
            public static readonly string CnpjDaEmpresa = "CnpjDaEmpresa";
            /// <summary>
            /// Guarda o nome da propriedade CpfDoResponsavel
            /// </summary>
            public static readonly string CpfDoResponsavel = "CpfDoResponsavel";
            /// <summary>
            /// Guarda o nome da propriedade ValorFinalDoContador
            /// </summary>
            public static readonly string ValorFinalDoContador = "ValorFinalDoContador";
            /// <summary>
            /// Guarda o nome da propriedade ValorInicialDoContador
            /// </summary>
            public static readonly string ValorInicialDoContador = "ValorInicialDoContador";
            /// <summary>
            /// Guarda o nome da propriedade AfericaoDaBomba
            /// </summary>
            public static readonly string AfericaoDaBomba = "AfericaoDaBomba";
            /// <summary>
            /// Guarda o nome da propriedade VendasDoBico
            /// </summary>
            public static readonly string VendasDoBico = "VendasDoBico";
        }
        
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
            public static readonly string Registro1310Id = "Registro1310Id";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string NumDoBico = "Número Do Bico";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string NumDaIntervencao = "Número Da Intervenção";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string MotivoDaIntervencao = "Motivo Da Intervenção";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string NomeDoInterventor = "Nome Do Interventor";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string CnpjDaEmpresa = "CNPJ Da Empresa Responsável";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string CpfDoResponsavel = "CPF Do Tecnico Responsável";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string ValorFinalDoContador = "Valor Final Do Contador";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string ValorInicialDoContador = "Valor Inicial Do Contador";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string AfericaoDaBomba = "Aferição Da Bomba (L)";
            
            /// <summary>
            /// Guarda a descrição da propriedade
            /// </summary>
            public static readonly string VendasDoBico = "Vendas Do Bico (L)";
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Salvar treats an Id greater than zero as an existing row and any other value as a new
        /// one.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Link to the parent 1310 record. The parent's AoSalvar overwrites it with the parent's Id
        /// before every save, so a value set here is not kept when saving through the parent.
        /// </summary>
        private readonly TableAdapterField m_Registro1310Id = new TableAdapterField(FieldsName.Registro1310Id, FieldsDescription.Registro1310Id, DbType.Int32);
        /// <summary>
        /// NumDoBico and NumDaIntervencao are Int32 columns, so leading zeros in these numbers are
        /// not kept.
        /// </summary>
        private readonly TableAdapterField m_NumDoBico = new TableAdapterField(FieldsName.NumDoBico, FieldsDescription.NumDoBico, DbType.Int32);
        private readonly TableAdapterField m_NumDaIntervencao = new TableAdapterField(FieldsName.NumDaIntervencao, FieldsDescription.NumDaIntervencao, DbType.Int32);
        /// <summary>
        /// MotivoDaIntervencao and NomeDoInterventor are capped at 50 and 30 characters, so longer
        /// text does not fit the column.
        /// </summary>
        private readonly TableAdapterField m_MotivoDaIntervencao = new TableAdapterField(FieldsName.MotivoDaIntervencao, FieldsDescription.MotivoDaIntervencao, 50);
        private readonly TableAdapterField m_NomeDoInterventor = new TableAdapterField(FieldsName.NomeDoInterventor, FieldsDescription.NomeDoInterventor, 30);
        /// <summary>
        /// The lengths 14 and 11 match the digit counts of a CNPJ and a CPF, so only unformatted
        /// digits fit. A masked CNPJ such as NN.NNN.NNN/NNNN-NN takes 18 characters.
        /// </summary>
        private readonly TableAdapterField m_CnpjDaEmpresa = new TableAdapterField(FieldsName.CnpjDaEmpresa, FieldsDescription.CnpjDaEmpresa, 14);
        private readonly TableAdapterField m_CpfDoResponsavel = new TableAdapterField(FieldsName.CpfDoResponsavel, FieldsDescription.CpfDoResponsavel, 11);
        /// <summary>
        /// The counter and volume columns are decimals given without a precision or scale, unlike
        /// the 19,3 volumes of the 1310 record.
        /// </summary>
        private readonly TableAdapterField m_ValorFinalDoContador = new TableAdapterField(FieldsName.ValorFinalDoContador, FieldsDescription.ValorFinalDoContador, DbType.Decimal);
        private readonly TableAdapterField m_ValorInicialDoContador = new TableAdapterField(FieldsName.ValorInicialDoContador, FieldsDescription.ValorInicialDoContador, DbType.Decimal);
        private readonly TableAdapterField m_AfericaoDaBomba = new TableAdapterField(FieldsName.AfericaoDaBomba, FieldsDescription.AfericaoDaBomba, DbType.Decimal);
        private readonly TableAdapterField m_VendasDoBico = new TableAdapterField(FieldsName.VendasDoBico, FieldsDescription.VendasDoBico, DbType.Decimal);
        #endregion
        
        #region Constructor
        /// <summary>
        /// Constructor of the Class !Don't use the New New to create an instance.
        /// Use OpenSingle, OpenBookMark or Find methods to retrieve the instance back from database
        /// </summary>
        public VolumeDeVendas1320() : base(Definition.TableName, false)
        {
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
        /// Gets|Sets the value of Registro1310Id <para/>
        /// </summary>
        
        public Int32 Registro1310Id
        {
            get
            {
                return m_Registro1310Id.GetInt32();
            }
            set
            {
                m_Registro1310Id.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of NumDoBico <para/>
        /// </summary>
        
        public Int32 NumDoBico
        {
            get
            {
                return m_NumDoBico.GetInt32();
            }
            set
            {
                m_NumDoBico.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of NumDaIntervencao <para/>
        /// </summary>
        
        public Int32 NumDaIntervencao
        {
            get
            {
                return m_NumDaIntervencao.GetInt32();
            }
            set
            {
                m_NumDaIntervencao.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of MotivoDaIntervencao <para/>
        /// </summary>
        
        public String MotivoDaIntervencao
        {
            get
            {
                return m_MotivoDaIntervencao.GetString();
            }
            set
            {
                m_MotivoDaIntervencao.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of NomeDoInterventor <para/>
        /// </summary>
        
        public String NomeDoInterventor
        {
            get
            {
                return m_NomeDoInterventor.GetString();
            }
            set
            {
                m_NomeDoInterventor.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of CnpjDaEmpresa <para/>
        /// </summary>
        
        public String CnpjDaEmpresa
        {
            get
            {
                return m_CnpjDaEmpresa.GetString();
            }
            set
            {
                m_CnpjDaEmpresa.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of CpfDoResponsavel <para/>
        /// </summary>
        
        public String CpfDoResponsavel
        {
            get
            {
                return m_CpfDoResponsavel.GetString();
            }
            set
            {
                m_CpfDoResponsavel.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of ValorFinalDoContador <para/>
        /// </summary>
        
        public Decimal ValorFinalDoContador
        {
            get
            {
                return m_ValorFinalDoContador.GetDecimal();
            }
            set
            {
                m_ValorFinalDoContador.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of ValorInicialDoContador <para/>
        /// </summary>
        
        public Decimal ValorInicialDoContador
        {
            get
            {
                return m_ValorInicialDoContador.GetDecimal();
            }
            set
            {
                m_ValorInicialDoContador.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of AfericaoDaBomba <para/>
        /// </summary>
        
        public Decimal AfericaoDaBomba
        {
            get
            {
                return m_AfericaoDaBomba.GetDecimal();
            }
            set
            {
                m_AfericaoDaBomba.Value = value;
            }
        }
        /// <summary>
        /// Gets|Sets the value of VendasDoBico <para/>
        /// </summary>
        
        public Decimal VendasDoBico
        {
            get
            {
                return m_VendasDoBico.GetDecimal();
            }
            set
            {
                m_VendasDoBico.Value = value;
            }
        }
        #endregion
        
        /// <summary>
        /// VendasDoBico is the final counter minus the initial counter minus AfericaoDaBomba. For
        /// example, 12500.500 minus 10000.000 minus 20.000 gives 2480.500. All three inputs must be
        /// set first. The result is negative when ValorFinalDoContador is below
        /// ValorInicialDoContador, and nothing here rejects that.
        /// </summary>
        public void CalcularLinha()
        {
            this.VendasDoBico = this.ValorFinalDoContador - this.ValorInicialDoContador - this.AfericaoDaBomba;
        }
        /// <summary>
        /// Called by the parent's AoSalvar for each child after Registro1310Id has been set. It
        /// inserts when Id is zero or negative and updates otherwise, so calling it again on a
        /// saved row updates that row instead of adding a second one. This record registers no save
        /// or remove handlers, so saving or removing it touches only its own row.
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
