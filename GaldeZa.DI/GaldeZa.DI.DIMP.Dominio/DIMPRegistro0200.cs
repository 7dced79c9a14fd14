/*
 * Maps a DIMPRegistro0200 row to typed properties in the same field-plus-property pattern as
 * DIMPRegistro0100, and owns two child lists. PreencherLinhas uses this row's Id to load
 * DIMPRegistro0201 and DIMPRegistro0209 rows through DBTaxOne, matching on each child's
 * DIMPRegistro0200Id column, so Id must be set first. ObterColunasExcel returns the
 * column-to-label pairs used for spreadsheet headers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0200 : TableAdapter
    {
        /// <summary>
        /// The key field; it is the only one built with the 11, 0, true, true arguments.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        /// <summary>
        /// Text columns pass 200 in the position where the integer columns pass a DbType.
        /// </summary>
        private readonly TableAdapterField _CodigoCaptura = new TableAdapterField(FieldsName.CodigoCaptura, FieldsDescription.CodigoCaptura, 200);
        private readonly TableAdapterField _NumeroLogicoCaptura = new TableAdapterField(FieldsName.NumeroLogicoCaptura, FieldsDescription.NumeroLogicoCaptura, 200);
        /// <summary>
        /// TipoTecnologia, Terminal and SmartPOS are integer columns, written as int and read back
        /// with GetInt32.
        /// </summary>
        private readonly TableAdapterField _TipoTecnologia = new TableAdapterField(FieldsName.TipoTecnologia, FieldsDescription.TipoTecnologia, DbType.Int32);
        private readonly TableAdapterField _Terminal = new TableAdapterField(FieldsName.Terminal, FieldsDescription.Terminal, DbType.Int32);
        private readonly TableAdapterField _Marca = new TableAdapterField(FieldsName.Marca, FieldsDescription.Marca, 200);
        private readonly TableAdapterField _SmartPOS = new TableAdapterField(FieldsName.SmartPOS, FieldsDescription.SmartPOS, DbType.Int32);
        /// <summary>
        /// Both lists stay empty until PreencherLinhas assigns new ones, so enumerating them early
        /// yields no rows rather than a null reference.
        /// </summary>
        public List<DIMPRegistro0201> DIMPRegistros0201 { get; set; } = new List<DIMPRegistro0201>();
        public List<DIMPRegistro0209> DIMPRegistros0209 { get; set; } = new List<DIMPRegistro0209>();
        public DIMPRegistro0200() : base(Definition.TableName)
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0200";
        }

        /// <summary>
        /// Column names for this table. The child classes' FieldsName.DIMPRegistro0200Id, not
        /// anything here, names the column this record's PreencherLinhas filters on.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string CodigoCaptura = "CodigoCaptura";
            public static readonly string NumeroLogicoCaptura = "NumeroLogicoCaptura";
            public static readonly string TipoTecnologia = "TipoTecnologia";
            public static readonly string Terminal = "Terminal";
            public static readonly string Marca = "Marca";
            public static readonly string SmartPOS = "SmartPOS";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string CodigoCaptura = "Código Captura";
            public static readonly string NumeroLogicoCaptura = "Número Lógico Captura";
            public static readonly string TipoTecnologia = "Tipo Tecnologia";
            public static readonly string Terminal = "Terminal";
            public static readonly string Marca = "Marca";
            public static readonly string SmartPOS = "SmartPOS";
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
        public int DIMPEscrituracaoId
        {
            get
            {
                return _DIMPEscrituracaoId.GetInt32();
            }
            set
            {
                _DIMPEscrituracaoId.Value = value;
            }
        }
        public string CodigoCaptura
        {
            get
            {
                return _CodigoCaptura.GetString();
            }
            set
            {
                _CodigoCaptura.Value = value;
            }
        }
        public string NumeroLogicoCaptura
        {
            get
            {
                return _NumeroLogicoCaptura.GetString();
            }
            set
            {
                _NumeroLogicoCaptura.Value = value;
            }
        }
        public int TipoTecnologia
        {
            get
            {
                return _TipoTecnologia.GetInt32();
            }
            set
            {
                _TipoTecnologia.Value = value;
            }
        }
        public int Terminal
        {
            get
            {
                return _Terminal.GetInt32();
            }
            set
            {
                _Terminal.Value = value;
            }
        }
        public string Marca
        {
            get
            {
                return _Marca.GetString();
            }
            set
            {
                _Marca.Value = value;
            }
        }
        public int SmartPOS
        {
            get
            {
                return _SmartPOS.GetInt32();
            }
            set
            {
                _SmartPOS.Value = value;
            }
        }
        /// <summary>
        /// Queries both child tables by this row's Id and replaces the current lists, so Id must
        /// already hold the row's key. Calling it again refreshes both lists from the database.
        /// </summary>
        public void PreencherLinhas()
        {
            // DIMPRegistro0201.FieldsName.DIMPRegistro0200Id names the child column holding this
            // record's key. Renaming that string changes both the column the child maps and the
            // column filtered on here.
            this.DIMPRegistros0201 = DBTaxOne.GetAll<DIMPRegistro0201>(Id, DIMPRegistro0201.FieldsName.DIMPRegistro0200Id).ToList();
            this.DIMPRegistros0209 = DBTaxOne.GetAll<DIMPRegistro0209>(Id, DIMPRegistro0209.FieldsName.DIMPRegistro0200Id).ToList();
        }

        /// <summary>
        /// Returns a fresh dictionary on each call. Every column except DIMPEscrituracaoId is
        /// listed, seven entries in all, each keyed by column name with its label as the value.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            var dicionario = new Dictionary<string, string>
            {
                [FieldsName.Id] = FieldsDescription.Id,
                [FieldsName.CodigoCaptura] = FieldsDescription.CodigoCaptura,
                [FieldsName.NumeroLogicoCaptura] = FieldsDescription.NumeroLogicoCaptura,
                [FieldsName.TipoTecnologia] = FieldsDescription.TipoTecnologia,
                [FieldsName.Terminal] = FieldsDescription.Terminal,
                [FieldsName.Marca] = FieldsDescription.Marca,
                [FieldsName.SmartPOS] = FieldsDescription.SmartPOS,
            };
            return dicionario;
        }
    }
}
