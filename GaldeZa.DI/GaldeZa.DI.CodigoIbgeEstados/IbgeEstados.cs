/*
 * Defines a table adapter for the 27 Brazilian federative units, each row holding a two-letter UF,
 * a name and an integer IBGE code. It fills the table with those entries whenever the base raises
 * OnAfterCreate. The static GetIbgeEstado maps a UF to its code by querying the stored rows, so it
 * depends on that fill having run.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.CodigoIbgeEstados
{
    public class IbgeEstados : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "IbgeEstados";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string UF = "UF";
            public static readonly string Nome = "Nome";
            public static readonly string CodigoIbge = "CodigoIbge";
        }
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string UF = "UF";
            public static readonly string Nome = "Estado";
            public static readonly string CodigoIbge = "Cod. Ibge do Estado";
        }

        /// <summary>
        /// ID passes FieldsName.ID as its label where the other fields pass FieldsDescription. Both
        /// strings hold "ID", so the label is the same either way.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsName.ID, System.Data.DbType.Int32, 11, null, true, true);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 10);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 200);
        /// <summary>
        /// CodigoIbge is the only non-key field typed as Int32; UF and Nome pass a single number
        /// instead of a DbType.
        /// </summary>
        private TableAdapterField m_CodigoIbge = new TableAdapterField(FieldsName.CodigoIbge, FieldsDescription.CodigoIbge, System.Data.DbType.Int32);

        /// <summary>
        /// No initial-value mode is set here; the rows are written by the OnAfterCreate handler
        /// instead.
        /// </summary>
        public IbgeEstados()
            : base(Definition.TableName, false)
        {
            OnAfterCreate += IbgeEstados_OnAfterCreate;
        }

        /// <summary>
        /// Builds one instance through DBGaldeZa.CreateObject and reuses it for all 27 rows. Each
        /// line overwrites UF, Nome and CodigoIbge and then calls Add, so each Add must read the
        /// values current at that moment. ID is never assigned. There is no check for existing
        /// rows, so each time the event fires, all 27 are added again.
        /// </summary>
        private void IbgeEstados_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            var ibge = DBGaldeZa.CreateObject<IbgeEstados>();
            ibge.UF = "RO";ibge.Nome = "Rondônia";ibge.CodigoIbge = 11;ibge.Add();
            ibge.UF = "AC";ibge.Nome = "Acre";ibge.CodigoIbge = 12;ibge.Add();
            ibge.UF = "AM";ibge.Nome = "Amazonas";ibge.CodigoIbge = 13;ibge.Add();
            ibge.UF = "RR";ibge.Nome = "Roraima";ibge.CodigoIbge = 14;ibge.Add();
            ibge.UF = "PA";ibge.Nome = "Pará";ibge.CodigoIbge = 15;ibge.Add();
            ibge.UF = "AP";ibge.Nome = "Amapá";ibge.CodigoIbge = 16;ibge.Add();
            ibge.UF = "TO";ibge.Nome = "Tocantins";ibge.CodigoIbge = 17;ibge.Add();
            ibge.UF = "MA";ibge.Nome = "Maranhão";ibge.CodigoIbge = 21;ibge.Add();
            ibge.UF = "PI";ibge.Nome = "Piauí";ibge.CodigoIbge = 22;ibge.Add();
            ibge.UF = "CE";ibge.Nome = "Ceará";ibge.CodigoIbge = 23;ibge.Add();
            ibge.UF = "RN";ibge.Nome = "Rio Grande do Norte";ibge.CodigoIbge = 24;ibge.Add();
            ibge.UF = "PB";ibge.Nome = "Paraíba";ibge.CodigoIbge = 25;ibge.Add();
            ibge.UF = "PE";ibge.Nome = "Pernambuco";ibge.CodigoIbge = 26;ibge.Add();
            ibge.UF = "AL";ibge.Nome = "Alagoas";ibge.CodigoIbge = 27;ibge.Add();
            ibge.UF = "SE";ibge.Nome = "Sergipe";ibge.CodigoIbge = 28;ibge.Add();
            ibge.UF = "BA";ibge.Nome = "Bahia";ibge.CodigoIbge = 29;ibge.Add();
            ibge.UF = "MG";ibge.Nome = "Minas Gerais";ibge.CodigoIbge = 31;ibge.Add();
            ibge.UF = "ES";ibge.Nome = "Espírito Santo";ibge.CodigoIbge = 32;ibge.Add();
            ibge.UF = "RJ";ibge.Nome = "Rio de Janeiro";ibge.CodigoIbge = 33;ibge.Add();
            ibge.UF = "SP";ibge.Nome = "São Paulo";ibge.CodigoIbge = 35;ibge.Add();
            ibge.UF = "PR";ibge.Nome = "Paraná";ibge.CodigoIbge = 41;ibge.Add();
            ibge.UF = "SC";ibge.Nome = "Santa Catarina";ibge.CodigoIbge = 42;ibge.Add();
            ibge.UF = "RS";ibge.Nome = "Rio Grande do Sul";ibge.CodigoIbge = 43;ibge.Add();
            ibge.UF = "MS";ibge.Nome = "Mato Grosso do Sul";ibge.CodigoIbge = 50;ibge.Add();
            ibge.UF = "MT";ibge.Nome = "Mato Grosso";ibge.CodigoIbge = 51;ibge.Add();
            ibge.UF = "GO";ibge.Nome = "Goiás";ibge.CodigoIbge = 52;ibge.Add();
            ibge.UF = "DF";ibge.Nome = "Distrito Federal";ibge.CodigoIbge = 53;ibge.Add();
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }
        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }
        public int CodigoIbge
        {
            get { return m_CodigoIbge.GetInt32(); }
            set { m_CodigoIbge.Value = value; }
        }
        
        /// <summary>
        /// Filters stored rows by the UF column and returns the code of the first match, e.g. "SP"
        /// gives 35. First throws InvalidOperationException when nothing matches, as with an
        /// unknown UF or an unfilled table. With duplicate rows, whichever comes first wins.
        /// </summary>
        public static int GetIbgeEstado(string uf) => DBGaldeZa.GetAll<IbgeEstados>(new KeyValuePair<string, object>(FieldsName.UF, uf)).First().CodigoIbge;
    }
}
