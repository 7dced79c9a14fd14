/*
 * Maps a DIMPRegistro0201 row, a child of DIMPRegistro0200 linked through the DIMPRegistro0200Id
 * column. DIMPRegistro0200.PreencherLinhas loads these rows by passing its own Id along with this
 * class's FieldsName.DIMPRegistro0200Id.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0201 : TableAdapter
    {
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Foreign key to the parent row. Its FieldsName entry is the column DIMPRegistro0200
        /// filters on when it loads children, so the name must stay in step on both sides.
        /// </summary>
        private readonly TableAdapterField _DIMPRegistro0200Id = new TableAdapterField(FieldsName.DIMPRegistro0200Id, FieldsDescription.DIMPRegistro0200Id, DbType.Int32);
        private readonly TableAdapterField _CodigoCliente = new TableAdapterField(FieldsName.CodigoCliente, FieldsDescription.CodigoCliente, 200);

        public DIMPRegistro0201() : base(Definition.TableName)
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0201";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPRegistro0200Id = "DIMPRegistro0200Id";
            public static readonly string CodigoCliente = "CodigoCliente";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro0200Id = "Código Registro 0200";
            public static readonly string CodigoCliente = "Código Cliente";
        }
        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set
            {
                _Id.Value = value;
            }
        }
        public int DIMPRegistro0200Id
        {
            get
            {
                return _DIMPRegistro0200Id.GetInt32();
            }
            set
            {
                _DIMPRegistro0200Id.Value = value;
            }
        }
        public string CodigoCliente
        {
            get
            {
                return _CodigoCliente.GetString();
            }
            set
            {
                _CodigoCliente.Value = value;
            }
        }

        /// <summary>
        /// Unlike the parent classes, this export map leaves out Id and keeps the parent key
        /// instead. That gives two entries, DIMPRegistro0200Id and CodigoCliente, in a new
        /// dictionary built on every call.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            var dicionario = new Dictionary<string, string>
            {
                [FieldsName.DIMPRegistro0200Id] = FieldsDescription.DIMPRegistro0200Id,
                [FieldsName.CodigoCliente] = FieldsDescription.CodigoCliente,
            };
            return dicionario;
        }
    }
}
