/*
 * Maps the ResponsavelCargo table to a row object with an integer ID and a name, built on the
 * TableAdapter base that does the storage. When the base raises OnAfterCreate, the table is filled
 * with a fixed list of role codes and names in one save. Before any add or update, ValidField
 * throws on a zero ID or an empty name, so invalid rows stop there. GetByKey loads one row by
 * setting ID on this instance first, and GetAll returns every row ordered by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;


namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Objeto utilizado para implementar a negociação dos dados
    /// </summary>
    public class ResponsavelCargo : TableAdapter
    {
        /// <summary>
        /// Physical column names, referenced by the field definitions below so that fields and
        /// queries use the same strings.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Nome físico no campo ID
            /// </summary>
            public static readonly string ID = "ID";

            /// <summary>
            /// Nome físico no campo Nome
            /// </summary>
            public static readonly string Nome = "Nome";

        }

        /// <summary>
        /// Backs the ID property; GetByKey and the ordering in GetAll both work through this field.
        /// </summary>
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, false);
        /// <summary>
        /// Backs the Nome property; the 100 is the size handed to the field.
        /// </summary>
        readonly TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 100);


        public struct FieldsDescription
        {
            /// <summary>
            /// Descrição do campo ID
            /// </summary>
            public static readonly string ID = "ID";

            /// <summary>
            /// Descrição do campo Nome
            /// </summary>
            public static readonly string Nome = "Nome";

        }

        /// <summary>
        /// The table name passed to the base selects the ResponsavelCargo table; the three handlers
        /// run only when the base raises their events.
        /// </summary>
        public ResponsavelCargo() : base("ResponsavelCargo", false)
        {
            OnAfterCreate += ResponsavelCargo_OnAfterCreate;
            OnBeforeAdd += ResponsavelCargo_OnBeforeAdd;
            OnBeforeUpdate += ResponsavelCargo_OnBeforeUpdate;
        }

        /// <summary>
        /// Updates go through the same ValidField rules as inserts, so an exception thrown there
        /// comes out of the event.
        /// </summary>
        private void ResponsavelCargo_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        /// <summary>
        /// Inserts are validated by the same ValidField used for updates.
        /// </summary>
        private void ResponsavelCargo_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        /// <summary>
        /// Seeds sixteen rows, from 203 up to 999, each a fresh object from DBTaxOne.CreateObject
        /// so that list entries never share state; every seeded ID is nonzero and every name is
        /// non-empty, so each row meets ValidField's rules.
        /// </summary>
        private void ResponsavelCargo_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            List<ResponsavelCargo> list = new List<ResponsavelCargo>();

            // 203 - Diretor
            ResponsavelCargo pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 203;
            pResponsavel.Nome = "Diretor";
            list.Add(pResponsavel);

            // 204 - Conselheiro de Administração
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 204;
            pResponsavel.Nome = "Conselheiro de Administração";
            list.Add(pResponsavel);

            // 205 - Administrador
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 205;
            pResponsavel.Nome = "Administrador";
            list.Add(pResponsavel);

            // 206 - Administrador do Grupo
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 206;
            pResponsavel.Nome = "Administrador do Grupo";
            list.Add(pResponsavel);

            // 207	- Administrador de Sociedade Filiada
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 207;
            pResponsavel.Nome = "Administrador de Sociedade Filiada";
            list.Add(pResponsavel);

            // 220	- Administrador Judicial - Pessoa Física
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 220;
            pResponsavel.Nome = "Administrador Judicial - Pessoa Física";
            list.Add(pResponsavel);

            // 222	- Administrador Judicial - Pessoa Jurídica - Profissional Responsável
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 222;
            pResponsavel.Nome = "Administrador Judicial - Pessoa Jurídica - Profissional Responsável";
            list.Add(pResponsavel);

            // 223	- Administrador Judicial/Gestor
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 223;
            pResponsavel.Nome = "Administrador Judicial/Gestor";
            list.Add(pResponsavel);

            // 226	- Gestor Judicial
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 226;
            pResponsavel.Nome = "Gestor Judicial";
            list.Add(pResponsavel);

            // 309	- Procurador
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 309;
            pResponsavel.Nome = "Procurador";
            list.Add(pResponsavel);

            // 312	- Inventariante
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 312;
            pResponsavel.Nome = "Inventariante";
            list.Add(pResponsavel);

            // 313	- Liquidante
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 313;
            pResponsavel.Nome = "Liquidante";
            list.Add(pResponsavel);

            // 315	- Interventor
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 315;
            pResponsavel.Nome = "Interventor";
            list.Add(pResponsavel);

            // 801	- Empresário
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 801;
            pResponsavel.Nome = "Empresário";
            list.Add(pResponsavel);

            // 900	- Contador
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 900;
            pResponsavel.Nome = "Contador";
            list.Add(pResponsavel);

            // 999	- Outros
            pResponsavel = DBTaxOne.CreateObject<ResponsavelCargo>();

            pResponsavel.ID = 999;
            pResponsavel.Nome = "Outros";
            list.Add(pResponsavel);

            // The rows are saved together in one call, only after the whole list has been built.
            SaveLines<ResponsavelCargo>(list);
        }
        /// <summary>
        /// Campo ID from the ResponsavelCargo table.
        /// </summary>
        public int ID
        {
            get
            {
                return m_ID.GetInt32();
            }
            set
            {
                m_ID.Value = value;
            }
        }
        /// <summary>
        /// Campo Nome from the ResponsavelCargo table.
        /// </summary>
        public string Nome
        {
            get
            {
                return m_Nome.GetString();
            }
            set
            {
                m_Nome.Value = value;
            }
        }

        /// <summary>
        /// The key lookup in the base reads the ID field, so the ID must be set before the call;
        /// the ID stays set on this instance whatever the result.
        /// </summary>
        public bool GetByKey(int id)
        {
            this.ID = id;

            return base.GetByKey();
        }

        private void ValidField()
        {
            // The log list is replaced with a new empty one at every validation, before any check
            // can throw.
            this.LogCollection = new List<Obberel.DI.Log>();

            // Zero is the default Int32, so a row whose ID was never assigned fails here; for
            // example, a new object with only Nome set.
            if (this.ID == 0)
            {
                throw new Exception("Valor inválido para o campo[Código]");
            }

            // Null and "" are rejected, but a name made only of spaces passes this check.
            if (String.IsNullOrEmpty(Nome))
            {
                throw new Exception("O campo [Nome] não pode fica em branco");
            }


        }

        public List<ResponsavelCargo> GetAll()
        {
            // The query is built on this instance, so it targets the ResponsavelCargo table.
            TableQuery pTq = new TableQuery(this, false);

            // Sorting on m_ID returns rows in ascending code order, for example 203 before 999.
            pTq.OrderBy.Add(new OrderBy(new QueryParam(m_ID)));

            var resultado = base.GetData(pTq);

            // Each returned row is turned into its own ResponsavelCargo object in the result list.
            return FillCollection<ResponsavelCargo>(resultado.Rows);
        }

    }
}
