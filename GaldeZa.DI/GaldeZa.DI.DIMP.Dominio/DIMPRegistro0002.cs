/*
 * Maps one row of table DIMPRegistro0002 onto typed properties, each backed by a TableAdapterField
 * that carries the column name and a display caption. The nested structs hold those names and
 * captions in one place. The field initializers, the constructor's table name and
 * ObterColunasExcel all read them, and ObterColunasExcel offers the three non-key columns for
 * spreadsheet use.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0002 : TableAdapter
    {
        /// <summary>
        /// Id alone uses the longer constructor overload; its extra arguments appear on no other
        /// field. C# runs instance field initializers like these before the base constructor, so
        /// every field already exists when TableAdapter's constructor runs.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        /// <summary>
        /// The only text column; the number in place of a DbType is 14, the digit count of a CNPJ
        /// written without punctuation.
        /// </summary>
        private readonly TableAdapterField _CNPJResponsavel = new TableAdapterField(FieldsName.CNPJResponsavel, FieldsDescription.CNPJResponsavel, 14);
        private readonly TableAdapterField _LiquidPertence = new TableAdapterField(FieldsName.LiquidPertence , FieldsDescription.LiquidPertence , DbType.Int32);
        private readonly TableAdapterField _CNPJDetemInform = new TableAdapterField(FieldsName.CNPJDetemInform, FieldsDescription.CNPJDetemInform, DbType.Int32);

        public DIMPRegistro0002() : base(Definition.TableName, false) { }
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPEscrituracaoId { get => _DIMPEscrituracaoId.GetInt32(); set => _DIMPEscrituracaoId.Value = value; }
        public string CNPJResponsavel { get => _CNPJResponsavel.GetString(); set => _CNPJResponsavel.Value = value; }
        public int LiquidPertence { get => _LiquidPertence.GetInt32(); set => _LiquidPertence.Value = value; }
        public int CNPJDetemInform { get => _CNPJDetemInform.GetInt32(); set => _CNPJDetemInform.Value = value; }

       
        /// <summary>
        /// Builds a new dictionary on every call, mapping column name to caption and leaving out Id
        /// and DIMPEscrituracaoId. A repeated key would make the collection initializer throw
        /// ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.CNPJResponsavel, FieldsDescription.CNPJResponsavel },
                { FieldsName.LiquidPertence, FieldsDescription.LiquidPertence },
                { FieldsName.CNPJDetemInform, FieldsDescription.CNPJDetemInform },
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0002";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string CNPJResponsavel = "CNPJResponsavel";
            public static readonly string LiquidPertence = "LiquidPertence";
            public static readonly string CNPJDetemInform = "CNPJDetemInform";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string CNPJResponsavel = "CNPJ Responsável";
            public static readonly string LiquidPertence = "Liquidante Pertence Grupo";
            public static readonly string CNPJDetemInform = "CNPJ Detém Informação Beneficiário";

        }
    }
}
