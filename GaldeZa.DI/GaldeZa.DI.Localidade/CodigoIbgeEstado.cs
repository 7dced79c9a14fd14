/*
 * Defines a table adapter for a table of Brazilian states, where each row holds an auto Id, a
 * numeric Codigo, a Nome and a two-letter UF, and seeds it with a fixed list of 27 rows. The
 * default constructor turns on the initial-values mechanism and subscribes to OnBeforeLoadValues.
 * Before values are loaded, the handler asks DBTaxOne whether a row named "ACRE" exists, and it
 * fills InicialValues with the seed list only when none does. The copy constructor chains to the
 * default one, so the flag and the handler are in place before CopyBy copies the source values.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.Localidade
{
    public class CodigoIbgeEstado : TableAdapter
    {
        /// <summary>
        /// Holds the physical table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CodigoIbgeEstado";
        }

        /// <summary>
        /// Column names used both to build the fields and as keys in DBTaxOne.GetAll filters, such
        /// as the Nome lookup in the load handler.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Nome = "Nome";
            public static readonly string UF = "UF";
        }

        /// <summary>
        /// Display labels paired with each column; only Id differs from its column name, shown as
        /// "Nº".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Codigo = "Codigo";
            public static readonly string Nome = "Nome";
            public static readonly string UF = "UF";
        }

        /// <summary>
        /// Id is the only field built with both trailing flags set to true; Codigo uses the same
        /// Int32 overload with both set to false.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.Int32, 2, 0, false, false);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 50);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);

        public CodigoIbgeEstado() : base(Definition.TableName, false)
        {
            // Set before the handler is attached, so the base class is already told this table has
            // initial values when OnBeforeLoadValues fires.
            InicialValue = true;
            OnBeforeLoadValues += CodigoIbgeEstado_OnBeforeLoadValues;
        }

        /// <summary>
        /// Runs before each load; it either leaves InicialValues untouched or replaces it with the
        /// full 27-row list.
        /// </summary>
        private void CodigoIbgeEstado_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The presence of the "ACRE" row alone stands for the whole seed, so any other state
            // can be missing and nothing is added back while that row remains.
            if (DBTaxOne.GetAll<CodigoIbgeEstado>(new KeyValuePair<string, object>(FieldsName.Nome, "ACRE")).Any())
            {
                return;
            }

            // Each seed row is a new CodigoIbgeEstado, so it runs the default constructor and
            // registers its own load handler; Id is left unset on all of them.
            InicialValues = new List<TableAdapter>
            {
                new CodigoIbgeEstado() { Codigo = 12, Nome = "ACRE", UF = "AC" },
                new CodigoIbgeEstado() { Codigo = 27, Nome = "ALAGOAS", UF = "AL" },
                new CodigoIbgeEstado() { Codigo = 13, Nome = "AMAZONAS", UF = "AM" },
                new CodigoIbgeEstado() { Codigo = 16, Nome = "AMAPA", UF = "AP" },
                new CodigoIbgeEstado() { Codigo = 29, Nome = "BAHIA", UF = "BA" },
                new CodigoIbgeEstado() { Codigo = 23, Nome = "CEARA", UF = "CE" },
                new CodigoIbgeEstado() { Codigo = 53, Nome = "DISTRITO FEDERAL", UF = "DF" },
                new CodigoIbgeEstado() { Codigo = 32, Nome = "ESPIRITO SANTO", UF = "ES" },
                new CodigoIbgeEstado() { Codigo = 52, Nome = "GOIAS", UF = "GO" },
                new CodigoIbgeEstado() { Codigo = 21, Nome = "MARANHAO", UF = "MA" },
                new CodigoIbgeEstado() { Codigo = 31, Nome = "MINAS GERAIS", UF = "MG" },
                new CodigoIbgeEstado() { Codigo = 50, Nome = "MATO GROSSO DO SUL", UF = "MS" },
                new CodigoIbgeEstado() { Codigo = 51, Nome = "MATO GROSSO", UF = "MT" },
                new CodigoIbgeEstado() { Codigo = 15, Nome = "PARA", UF = "PA" },
                new CodigoIbgeEstado() { Codigo = 25, Nome = "PARAIBA", UF = "PB" },
                new CodigoIbgeEstado() { Codigo = 26, Nome = "PERNAMBUCO", UF = "PE" },
                new CodigoIbgeEstado() { Codigo = 22, Nome = "PIAUI", UF = "PI" },
                new CodigoIbgeEstado() { Codigo = 41, Nome = "PARANA", UF = "PR" },
                new CodigoIbgeEstado() { Codigo = 33, Nome = "RIO DE JANEIRO", UF = "RJ" },
                new CodigoIbgeEstado() { Codigo = 24, Nome = "RIO GRANDE DO NORTE", UF = "RN" },
                new CodigoIbgeEstado() { Codigo = 11, Nome = "RONDONIA", UF = "RO" },
                new CodigoIbgeEstado() { Codigo = 14, Nome = "RORAIMA", UF = "RR" },
                new CodigoIbgeEstado() { Codigo = 43, Nome = "RIO GRANDE DO SUL", UF = "RS" },
                new CodigoIbgeEstado() { Codigo = 42, Nome = "SANTA CARARINA", UF = "SC" },
                new CodigoIbgeEstado() { Codigo = 28, Nome = "SERGIPE", UF = "SE" },
                new CodigoIbgeEstado() { Codigo = 35, Nome = "SAO PAULO", UF = "SP" },
                new CodigoIbgeEstado() { Codigo = 17, Nome = "TOCANTINS", UF = "TO" }
            };
        }

        /// <summary>
        /// Chaining to this() is what sets InicialValue and hooks the load handler on the copy
        /// before CopyBy fills its fields.
        /// </summary>
        public CodigoIbgeEstado(CodigoIbgeEstado pCodigoIbgeEstado) : this()
        {
            CopyBy(pCodigoIbgeEstado);
        }

        /// <summary>
        /// Each property reads and writes straight through its TableAdapterField, so values live in
        /// the field objects and not in separate backing variables.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int Codigo
        {
            get { return m_Codigo.GetInt32(); }
            set { m_Codigo.Value = value; }
        }

        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }

        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }
    }
}
