/*
 * Holds one record of the table named in Definition.TableName, exposing each stored value as a
 * typed C# property. Every value lives in a private TableAdapterField built from three things: a
 * name from FieldsName, a label from FieldsDescription, and either a DbType or a bare number. Each
 * getter reads its field through a typed call (GetInt32, GetDecimal, GetString or GetDateTime),
 * and each setter assigns the field's Value. The class keeps no other state and computes nothing,
 * so properties may be set or read in any order.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Dominio
{
    using Obberel.DI;
    using System;
    using System.Data;

    public class DESRecifeDetalheCupom : TableAdapter
    {
        /// <summary>
        /// Id alone is built with the longer constructor and the extra arguments 11, 0, true, true;
        /// every other field here uses a three-argument form.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Named for the Id of a DESRecifeEscrituracao, but this class never fills it, so it holds
        /// only what a caller last assigned through the setter.
        /// </summary>
        private readonly TableAdapterField _DESRecifeEscrituracaoId = new TableAdapterField(FieldsName.DESRecifeEscrituracaoId, FieldsDescription.DESRecifeEscrituracaoId, DbType.Int32);
        private readonly TableAdapterField _TipoDoRPS = new TableAdapterField(FieldsName.TipoDoRPS, FieldsDescription.TipoDoRPS, DbType.Int32);
        /// <summary>
        /// String-backed fields pass a plain number in place of a DbType, here 5. Every property
        /// over such a field reads through GetString.
        /// </summary>
        private readonly TableAdapterField _SerieDoRPS = new TableAdapterField(FieldsName.SerieDoRPS, FieldsDescription.SerieDoRPS, 5);
        private readonly TableAdapterField _NumeroDoRPS = new TableAdapterField(FieldsName.NumeroDoRPS, FieldsDescription.NumeroDoRPS, DbType.Int32);
        private readonly TableAdapterField _DataDeEmissaoDoRPS = new TableAdapterField(FieldsName.DataDeEmissaoDoRPS, FieldsDescription.DataDeEmissaoDoRPS, DbType.DateTime);
        private readonly TableAdapterField _StatusDoRPS = new TableAdapterField(FieldsName.StatusDoRPS, FieldsDescription.StatusDoRPS, DbType.Int32);
        /// <summary>
        /// Stored as Int32, unlike the CpfCnpjTomador field next to it, which is text.
        /// </summary>
        private readonly TableAdapterField _IdentificacaoCpfCnpjTomador = new TableAdapterField(FieldsName.IdentificacaoCpfCnpjTomador, FieldsDescription.IdentificacaoCpfCnpjTomador, DbType.Int32);
        /// <summary>
        /// Kept as text with 14 rather than as a number; if it holds only digits, a string keeps
        /// leading zeros that an integer would drop.
        /// </summary>
        private readonly TableAdapterField _CpfCnpjTomador = new TableAdapterField(FieldsName.CpfCnpjTomador, FieldsDescription.CpfCnpjTomador, 14);
        private readonly TableAdapterField _OpcaoPeloSimples = new TableAdapterField(FieldsName.OpcaoPeloSimples, FieldsDescription.OpcaoPeloSimples, DbType.Int32);
        private readonly TableAdapterField _ItemListaServicosLC116_03 = new TableAdapterField(FieldsName.ItemListaServicosLC116_03, FieldsDescription.ItemListaServicosLC116_03, 4);
        private readonly TableAdapterField _CNAE = new TableAdapterField(FieldsName.CNAE, FieldsDescription.CNAE, 20);
        /// <summary>
        /// Rates and amounts use DbType.Decimal and decimal properties, which keep base-10 values
        /// such as cents exact where a double would round.
        /// </summary>
        private readonly TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal);
        private readonly TableAdapterField _ValorServicos = new TableAdapterField(FieldsName.ValorServicos, FieldsDescription.ValorServicos, DbType.Decimal);
        private readonly TableAdapterField _ValorDeducoes = new TableAdapterField(FieldsName.ValorDeducoes, FieldsDescription.ValorDeducoes, DbType.Decimal);
        private readonly TableAdapterField _Reservado = new TableAdapterField(FieldsName.Reservado, FieldsDescription.Reservado, 30);
        /// <summary>
        /// ValorISS is stored, not derived: setting Aliquota or ValorServicos never changes it, so
        /// the three can disagree unless the caller keeps them consistent.
        /// </summary>
        private readonly TableAdapterField _ValorISS = new TableAdapterField(FieldsName.ValorISS, FieldsDescription.ValorISS, DbType.Decimal);
        private readonly TableAdapterField _ISSRetido = new TableAdapterField(FieldsName.ISSRetido, FieldsDescription.ISSRetido, DbType.Int32);
        private readonly TableAdapterField _DataCompetencia = new TableAdapterField(FieldsName.DataCompetencia, FieldsDescription.DataCompetencia, DbType.DateTime);
        /// <summary>
        /// This pair mirrors SerieDoRPS and NumeroDoRPS in type and size: text with 5 for the
        /// series, Int32 for the number.
        /// </summary>
        private readonly TableAdapterField _SerieRPSSubstituido = new TableAdapterField(FieldsName.SerieRPSSubstituido, FieldsDescription.SerieRPSSubstituido, 5);
        private readonly TableAdapterField _NumeroRPSSubstituido = new TableAdapterField(FieldsName.NumeroRPSSubstituido, FieldsDescription.NumeroRPSSubstituido, DbType.Int32);
        /// <summary>
        /// 0xfa0 is 4000 in decimal, far larger than the number given to any other string field in
        /// this class.
        /// </summary>
        private readonly TableAdapterField _DiscriminacaoServicos = new TableAdapterField(FieldsName.DiscriminacaoServicos, FieldsDescription.DiscriminacaoServicos, 0xfa0);

        /// <summary>
        /// C# runs the field initializers above before this base call, so every TableAdapterField
        /// already exists when the TableAdapter constructor starts. The second argument is false in
        /// every adapter of this document.
        /// </summary>
        public DESRecifeDetalheCupom() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// The class caches nothing. Each get and set goes straight to the field object, so a read
        /// reflects the last value assigned through the setter.
        /// </summary>
        public decimal Aliquota
        {
            get => 
                this._Aliquota.GetDecimal();
            set => 
                this._Aliquota.Value = value;
        }

        public string CNAE
        {
            get => 
                this._CNAE.GetString();
            set => 
                this._CNAE.Value = value;
        }

        public string CpfCnpjTomador
        {
            get => 
                this._CpfCnpjTomador.GetString();
            set => 
                this._CpfCnpjTomador.Value = value;
        }

        /// <summary>
        /// The property type is non-nullable System.DateTime, so this accessor can never return
        /// null, whatever the field holds.
        /// </summary>
        public System.DateTime DataCompetencia
        {
            get => 
                this._DataCompetencia.GetDateTime();
            set => 
                this._DataCompetencia.Value = value;
        }

        public System.DateTime DataDeEmissaoDoRPS
        {
            get => 
                this._DataDeEmissaoDoRPS.GetDateTime();
            set => 
                this._DataDeEmissaoDoRPS.Value = value;
        }

        public int DESRecifeEscrituracaoId
        {
            get => 
                this._DESRecifeEscrituracaoId.GetInt32();
            set => 
                this._DESRecifeEscrituracaoId.Value = value;
        }

        public string DiscriminacaoServicos
        {
            get => 
                this._DiscriminacaoServicos.GetString();
            set => 
                this._DiscriminacaoServicos.Value = value;
        }

        /// <summary>
        /// The accessors match every other Int32 property; what sets Id apart is only the extra
        /// arguments given when its field was constructed.
        /// </summary>
        public int Id
        {
            get => 
                this._Id.GetInt32();
            set => 
                this._Id.Value = value;
        }

        public int IdentificacaoCpfCnpjTomador
        {
            get => 
                this._IdentificacaoCpfCnpjTomador.GetInt32();
            set => 
                this._IdentificacaoCpfCnpjTomador.Value = value;
        }

        /// <summary>
        /// ISSRetido is an int rather than a bool, so callers compare it against numeric codes
        /// instead of true or false.
        /// </summary>
        public int ISSRetido
        {
            get => 
                this._ISSRetido.GetInt32();
            set => 
                this._ISSRetido.Value = value;
        }

        public string ItemListaServicosLC116_03
        {
            get => 
                this._ItemListaServicosLC116_03.GetString();
            set => 
                this._ItemListaServicosLC116_03.Value = value;
        }

        public int NumeroDoRPS
        {
            get => 
                this._NumeroDoRPS.GetInt32();
            set => 
                this._NumeroDoRPS.Value = value;
        }

        public int NumeroRPSSubstituido
        {
            get => 
                this._NumeroRPSSubstituido.GetInt32();
            set => 
                this._NumeroRPSSubstituido.Value = value;
        }

        /// <summary>
        /// OpcaoPeloSimples is another Int32 flag-like value. No range is checked here, so any int
        /// is accepted.
        /// </summary>
        public int OpcaoPeloSimples
        {
            get => 
                this._OpcaoPeloSimples.GetInt32();
            set => 
                this._OpcaoPeloSimples.Value = value;
        }

        public string Reservado
        {
            get => 
                this._Reservado.GetString();
            set => 
                this._Reservado.Value = value;
        }

        public string SerieDoRPS
        {
            get => 
                this._SerieDoRPS.GetString();
            set => 
                this._SerieDoRPS.Value = value;
        }

        public string SerieRPSSubstituido
        {
            get => 
                this._SerieRPSSubstituido.GetString();
            set => 
                this._SerieRPSSubstituido.Value = value;
        }

        public int StatusDoRPS
        {
            get => 
                this._StatusDoRPS.GetInt32();
            set => 
                this._StatusDoRPS.Value = value;
        }

        public int TipoDoRPS
        {
            get => 
                this._TipoDoRPS.GetInt32();
            set => 
                this._TipoDoRPS.Value = value;
        }

        /// <summary>
        /// ValorDeducoes is independent of ValorServicos. Nothing stops deductions from exceeding
        /// services or going negative, because the setter assigns the value unchecked.
        /// </summary>
        public decimal ValorDeducoes
        {
            get => 
                this._ValorDeducoes.GetDecimal();
            set => 
                this._ValorDeducoes.Value = value;
        }

        public decimal ValorISS
        {
            get => 
                this._ValorISS.GetDecimal();
            set => 
                this._ValorISS.Value = value;
        }

        public decimal ValorServicos
        {
            get => 
                this._ValorServicos.GetDecimal();
            set => 
                this._ValorServicos.Value = value;
        }

        /// <summary>
        /// These nested structs are only holders for static readonly strings; they have no instance
        /// members and are never instantiated in this class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DESRecifeDetalheCupom";
        }

        /// <summary>
        /// One Portuguese label per field, passed as each TableAdapterField's second argument.
        /// Editing a label changes only that text, never the field name in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DESRecifeEscrituracaoId = "Código Escrituração";
            public static readonly string TipoDoRPS = "Tipo do RPS";
            public static readonly string SerieDoRPS = "Série do RPS";
            public static readonly string NumeroDoRPS = "Número do RPS";
            public static readonly string DataDeEmissaoDoRPS = "Data de Emissão do RPS";
            public static readonly string StatusDoRPS = "Status do RPS";
            public static readonly string IdentificacaoCpfCnpjTomador = "Ident. CPF/CNPJ do Tomador";
            public static readonly string CpfCnpjTomador = "CPF/CNPJ do Tomador";
            public static readonly string OpcaoPeloSimples = "Opção Pelo Simples";
            public static readonly string ItemListaServicosLC116_03 = "Item Lista Serviços LC116_03";
            public static readonly string CNAE = "CNAE";
            public static readonly string Aliquota = "Alíquota";
            public static readonly string ValorServicos = "Valor Serviços";
            public static readonly string ValorDeducoes = "Valor Deduções";
            public static readonly string Reservado = "Reservado";
            public static readonly string ValorISS = "Valor ISS";
            public static readonly string ISSRetido = "ISS Retido";
            public static readonly string DataCompetencia = "Data Competência";
            public static readonly string SerieRPSSubstituido = "Série RPS Substituído";
            public static readonly string NumeroRPSSubstituido = "Número RPS Substituído";
            public static readonly string DiscriminacaoServicos = "Discriminação Serviços";
        }

        /// <summary>
        /// Each value equals the name of its property and is the first argument to the matching
        /// TableAdapterField. Renaming a value changes the identifier the field carries, while the
        /// C# property keeps its name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DESRecifeEscrituracaoId = "DESRecifeEscrituracaoId";
            public static readonly string TipoDoRPS = "TipoDoRPS";
            public static readonly string SerieDoRPS = "SerieDoRPS";
            public static readonly string NumeroDoRPS = "NumeroDoRPS";
            public static readonly string DataDeEmissaoDoRPS = "DataDeEmissaoDoRPS";
            public static readonly string StatusDoRPS = "StatusDoRPS";
            public static readonly string IdentificacaoCpfCnpjTomador = "IdentificacaoCpfCnpjTomador";
            public static readonly string CpfCnpjTomador = "CpfCnpjTomador";
            public static readonly string OpcaoPeloSimples = "OpcaoPeloSimples";
            public static readonly string ItemListaServicosLC116_03 = "ItemListaServicosLC116_03";
            public static readonly string CNAE = "CNAE";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string ValorServicos = "ValorServicos";
            public static readonly string ValorDeducoes = "ValorDeducoes";
            public static readonly string Reservado = "Reservado";
            public static readonly string ValorISS = "ValorISS";
            public static readonly string ISSRetido = "ISSRetido";
            public static readonly string DataCompetencia = "DataCompetencia";
            public static readonly string SerieRPSSubstituido = "SerieRPSSubstituido";
            public static readonly string NumeroRPSSubstituido = "NumeroRPSSubstituido";
            public static readonly string DiscriminacaoServicos = "DiscriminacaoServicos";
        }
    }
}
