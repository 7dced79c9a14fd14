/*
 * Holds the database mapping for the table of service-note items, one row per line of a provider's
 * service note. Each column is a TableAdapterField built from a FieldsName key and a
 * FieldsDescription label, and every property reads or writes its value through that field. The
 * row points back to its parent note through NotaId. The parent DesSantanaRegistroPrestadorNf sets
 * NotaId and saves these rows, and it loads them by filtering on FieldsName.NotaId.
 */
namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio.Prestador
{
    using Obberel.DI;
    using System;
    using System.Data;

    public class DesSantanaRegistroPrestadorItemNf : TableAdapter
    {
        /// <summary>
        /// The table name here is what the parameterless constructor passes to the base
        /// TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesSantanaRegistroPrestadorItemNf";
        }

        /// <summary>
        /// These are the column keys stored in the database. Queries use them by name: the parent
        /// note passes FieldsName.NotaId to DBGaldeZa.GetAll when it loads its items, so renaming a
        /// value here changes which column that lookup filters on.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string NotaId = "NotaId";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string ReferenciaNF = "ReferenciaNF";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string ValorUnitarioTipo = "ValorUnitarioTipo";
            public static readonly string CardCodeTomador = "CardCodeTomador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// These are human-readable labels, paired one-to-one with the keys in FieldsName through
        /// the field declarations below.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string NotaId = "Id da Nota";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string ReferenciaNF = "Referencia NF";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string ValorUnitarioTipo = "Valor Unitario Tipo";
            public static readonly string CardCodeTomador = "Card Code Tomador";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }

        /// <summary>
        /// Id is the only field built with the extra numeric and boolean arguments. It is the
        /// record's own key, read by nothing in this class except its property.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// NotaId holds the parent note's Id. The parent's save handler overwrites it on every add
        /// or update, so a value set here before the parent is saved is replaced.
        /// </summary>
        private readonly TableAdapterField _NotaId = new TableAdapterField(FieldsName.NotaId, FieldsDescription.NotaId, DbType.Int32);
        /// <summary>
        /// Fields built with only a name, a label and 255 pass no DbType, and their properties read
        /// them back with GetString.
        /// </summary>
        private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        private readonly TableAdapterField _ReferenciaNF = new TableAdapterField(FieldsName.ReferenciaNF, FieldsDescription.ReferenciaNF, DbType.Int32);
        /// <summary>
        /// Quantidade is declared with 18 and 2, while ValorUnitarioTipo below is declared with 18
        /// and 4.
        /// </summary>
        private readonly TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 255);
        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 255);
        private readonly TableAdapterField _ValorUnitarioTipo = new TableAdapterField(FieldsName.ValorUnitarioTipo, FieldsDescription.ValorUnitarioTipo, DbType.Decimal, 18, 4);
        private readonly TableAdapterField _CardCodeTomador = new TableAdapterField(FieldsName.CardCodeTomador, FieldsDescription.CardCodeTomador, 255);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// TableAdapter para a tabela de itens da nota de serviço do prestador</summary>
        public DesSantanaRegistroPrestadorItemNf() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Cria uma instância de TableAdapter copiando os atributos de outro registro.</summary>
        /// <param name="RegistroNF">Objeto com os atributos a serem copiados.</param>
        public DesSantanaRegistroPrestadorItemNf(DesSantanaRegistroPrestadorItemNf RegistroNF)
        {
            // All attribute values come from the given record through CopyBy. This constructor
            // does not chain to the parameterless one.
            CopyBy(RegistroNF);
        }

        /// <summary>código interno do registro (getter and setter)</summary>
        public int Id
        {
            // Each getter converts the stored field value with the typed accessor matching the
            // property, here GetInt32. Each setter stores the raw value in the field.
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>ID da nota (getter and setter)</summary>
        public int NotaId
        {
            // The parent note's load and save logic depends on this value matching its own Id.
            get { return _NotaId.GetInt32(); }
            set { _NotaId.Value = value; }
        }

        /// <summary>Tipo do registro	(getter and setter)</summary>
        public string TipoRegistro
        {
            get { return _TipoRegistro.GetString(); }
            set { _TipoRegistro.Value = value; }
        }

        /// <summary>Referência do código da nota de saída ou  nota de serviço do prestador	(getter and setter)</summary>
        public int ReferenciaNF
        {
            get { return _ReferenciaNF.GetInt32(); }
            set { _ReferenciaNF.Value = value; }
        }

        /// <summary>Quantidade	(getter and setter)</summary>
        public decimal Quantidade
        {
            get { return _Quantidade.GetDecimal(); }
            set { _Quantidade.Value = value; }
        }

        /// <summary>Unidade	(getter and setter)</summary>
        public string Unidade
        {
            get { return _Unidade.GetString(); }
            set { _Unidade.Value = value; }
        }

        /// <summary>Descrição dos itens de serviço ou do produto (getter and setter)</summary>
        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        /// <summary>Preço unitário	(getter and setter)</summary>
        public decimal ValorUnitarioTipo
        {
            get { return _ValorUnitarioTipo.GetDecimal(); }
            set { _ValorUnitarioTipo.Value = value; }
        }

        /// <summary>Código do cliente	(getter and setter)</summary>
        public string CardCodeTomador
        {
            get { return _CardCodeTomador.GetString(); }
            set { _CardCodeTomador.Value = value; }
        }

        /// <summary>Número do documento	(getter and setter)</summary>
        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }

        /// <summary>Tipo do documento	(getter and setter)</summary>
        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }
    }
}
