/*
 * Maps one row of the PisCofinsI300 table onto TableAdapter fields in the same way as
 * PisCofinsI100: each property reads or writes a TableAdapterField built from a FieldsName column
 * and a FieldsDescription label. Unlike PisCofinsI100, it wires no event handlers, holds no child
 * list and runs no date check. Its only link to other rows is the integer I200Id column, which it
 * stores but never resolves.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System;
    using System.Data;
    using System.Text;
    using GaldeZa.DI;
    using GaldeZa.DI.ProcessosReferenciado;
    using TaxOne.Tipos;

    public class PisCofinsI300 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsI300";
        }

        /// <summary>
        /// Column names. Each must pair with the same-named FieldsDescription entry, because every
        /// field below is built from the pair.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";           
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMovimento = "DataMovimento";
            public static readonly string CodDetalhamentoId = "CodDetalhamentoId";
            public static readonly string ValorDetalhado = "ValorDetalhado";            
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string TipoProcessoId = "TipoProcessoId";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string I200Id = "I200Id";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Labels kept parallel to FieldsName; I200Id's label is the same as its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMovimento = "Data do Movimento";
            public static readonly string CodDetalhamentoId = "Código detalhamento";
            public static readonly string ValorDetalhado = "Valor detalhado";
            public static readonly string ContaContabil = "Conta Contabil";
            public static readonly string InformacaoComplementar = "Informação Complementar";
            public static readonly string TipoProcessoId = "Processo Referenciado";
            public static readonly string NumeroProcesso = "Número Processo";
            public static readonly string I200Id = "I200Id";
            public static readonly string GeradoAutomatico = "Gerado Automaticamente";

        }

        /// <summary>
        /// Key column, and the only field given the extra arguments after its DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);        
        /// <summary>
        /// Stored as text, with the integer 100 where other fields give a DbType. ContaContabil,
        /// InformacaoComplementar and NumeroProcesso follow the same form with 30, 250 and 20.
        /// </summary>
        private TableAdapterField m_CodDetalhamentoId = new TableAdapterField(FieldsName.CodDetalhamentoId, FieldsDescription.CodDetalhamentoId, 100);
        private TableAdapterField m_ValorDetalhado = new TableAdapterField(FieldsName.ValorDetalhado, FieldsDescription.ValorDetalhado, DbType.Decimal);        
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 250);
        private TableAdapterField m_tipoProcesso = new TableAdapterField(FieldsName.TipoProcessoId, FieldsDescription.TipoProcessoId, DbType.Int32);
        private TableAdapterField m_numeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 20);

        private TableAdapterField m_I200Id = new TableAdapterField(FieldsName.I200Id, FieldsDescription.I200Id, DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// Passes the table name and false to the base. No handlers are attached, so adding,
        /// updating or removing this row affects no other row from here.
        /// </summary>
        public PisCofinsI300() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Fills this instance from the given one through CopyBy.
        /// </summary>
        public PisCofinsI300(PisCofinsI300 pisCofinsI300)
        {
            CopyBy(pisCofinsI300);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        
        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        /// <summary>
        /// No minimum date is enforced on this class, unlike PisCofinsI100's ValidaPeriodo.
        /// </summary>
        public DateTime DataMovimento
        {
            get => m_DataMovimento.GetDateTime();
            set => m_DataMovimento.Value = value;
        }
        
        public string CodDetalhamentoId
        {
            get => m_CodDetalhamentoId.GetString();
            set => m_CodDetalhamentoId.Value = value;
        }

        public decimal ValorDetalhado
        {
            get => m_ValorDetalhado.GetDecimal();
            set => m_ValorDetalhado.Value = value;
        }
       
        public string ContaContabil
        {
            get => m_ContaContabil.GetString();
            set => m_ContaContabil.Value = value;
        }

        public string InformacaoComplementar
        {
            get => m_InformacaoComplementar.GetString();
            set => m_InformacaoComplementar.Value = value;
        }

        public int TipoProcessoId
        {
            get => m_tipoProcesso.GetInt32();
            set => m_tipoProcesso.Value = value;
        }

        /// <summary>
        /// Typed view over TipoProcessoId. The getter casts the stored int unchecked, so values
        /// outside OrigemProcessoReferenciadoEnum read back as undefined members. The setter stores
        /// the enum's integer.
        /// </summary>
        public OrigemProcessoReferenciadoEnum ProcessoReferenciadoEnum
        {
            get => (OrigemProcessoReferenciadoEnum) this.TipoProcessoId;
            set => this.TipoProcessoId = value.To<int>();
        }

        public string NumeroProcesso
        {
            get => m_numeroProcesso.GetString();
            set => m_numeroProcesso.Value = value;
        }

        /// <summary>
        /// Held as a plain int: this class never checks that it refers to an existing row, and zero
        /// is stored as it is.
        /// </summary>
        public int I200Id
        {
            get => m_I200Id.GetInt32();
            set => m_I200Id.Value = value;
        }

        /// <summary>
        /// A plain boolean column; nothing in this class sets it.
        /// </summary>
        public bool GeradoAutomatico
        {
            get => m_GeradoAutomatico.GetBool();
            set => m_GeradoAutomatico.Value = value;
        }

    }
}
