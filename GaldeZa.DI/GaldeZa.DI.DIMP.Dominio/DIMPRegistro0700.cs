/*
 * Maps one row of table DIMPRegistro0700 onto three properties: the key Id, the link
 * DIMPEscrituracaoId and the text IdentificacaoProcesso. Each is read and written through its
 * TableAdapterField. Unlike the other registers shown, this class has no ObterColunasExcel, so its
 * names and captions are exposed only through the nested structs.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0700 : TableAdapter
    {
        /// <summary>
        /// Id alone uses the longer overload; these initializers run before the base constructor,
        /// so all three fields exist when it runs.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        private readonly TableAdapterField _IdentificacaoProcesso = new TableAdapterField(FieldsName.IdentificacaoProcesso, FieldsDescription.IdentificacaoProcesso, 200);

        public DIMPRegistro0700() : base(Definition.TableName, false) { }
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPEscrituracaoId { get => _DIMPEscrituracaoId.GetInt32(); set => _DIMPEscrituracaoId.Value = value; }
        public string IdentificacaoProcesso { get => _IdentificacaoProcesso.GetString(); set => _IdentificacaoProcesso.Value = value; }

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0700";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string IdentificacaoProcesso = "IdentificacaoProcesso";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string IdentificacaoProcesso = "Identificação Processo";
        }
    }
}
