/*
 * Stores one currency record per table row: a numeric currency code, a currency name and a numeric
 * country-of-origin code, plus a CurrCode string that may be left empty. The constructor ties each
 * instance to the ConfigMoedaSiscoserv table through the TableAdapter base and registers two
 * handlers. Before values load, the load handler reads the table and, only when it holds no rows
 * at all, builds 147 prebuilt records and hands them to the base through InicialValues. Before an
 * update, the update handler fetches every stored row with the same CurrCode and throws when a
 * non-empty CurrCode is already held by a row with a different ID. Each property reads and writes
 * its own TableAdapterField, whose column name comes from FieldsName.
 */
using System;
using System.Data;
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.SISCOSERV
{
    /// <summary>
    /// Each instance holds one row's values in five TableAdapterField members, and the typed
    /// properties at the end are the only way this class reads or writes them. The base constructor
    /// receives only the table name and a false flag. The five field objects are private, so
    /// callers reach the columns only through the properties, and the column names only through
    /// FieldsName.
    /// </summary>
    public class ConfigMoedaSiscoserv : TableAdapter
    {
        /// <summary>
        /// Holds only the table name passed to the base constructor. A static readonly field gives
        /// the constructor a single place to read it from, so the table name stays the same for
        /// every instance, seed rows included.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConfigMoedaSiscoserv";
        }

        /// <summary>
        /// Column names are used in two places: as the first argument of each TableAdapterField
        /// below, and as the filter key that the update handler passes to DBTaxOne.GetAll. Renaming
        /// a value here changes the column mapping and that query's filter together, so the two
        /// cannot drift apart within this class.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string CodigoMoeda = "CodigoMoeda";
            public static readonly string NomeMoeda = "NomeMoeda";
            public static readonly string CodigoPaisOrigem = "CodigoPaisOrigem";
            public static readonly string CurrCode = "CurrCode";
        }

        /// <summary>
        /// Portuguese labels passed as the second argument of each TableAdapterField. Nothing else
        /// in this class reads them. Editing a label changes only the description each field is
        /// built with, never the column name, the lookup in the update check or the seed rows.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string CodigoMoeda = "Codigo da Moeda";
            public static readonly string NomeMoeda = "Nome da Moeda";
            public static readonly string CodigoPaisOrigem = "Codigo do Pais de Origem";
            public static readonly string CurrCode = "Moeda SAP";
        }

		/// <summary>
		/// ID is the only field built with the longer constructor, which takes a DbType plus 11, 0,
		/// true and true. No seed row sets ID. The update handler compares this value with the ID
		/// of every other row that shares the same CurrCode, and that comparison is how it tells
		/// the record being saved apart from a true duplicate.
		/// </summary>
		TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// CodigoMoeda is declared as DbType.Int32, as is CodigoPaisOrigem. The seed list gives
		/// every row a CodigoMoeda: the values are unique and strictly ascending from 5 to 998.
		/// Nothing in this class enforces that uniqueness at save time.
		/// </summary>
		TableAdapterField m_CodigoMoeda = new TableAdapterField(FieldsName.CodigoMoeda, FieldsDescription.CodigoMoeda, DbType.Int32);
		/// <summary>
		/// The two string fields pass a plain number where the integer fields pass a DbType: 60 for
		/// NomeMoeda and 10 for CurrCode. Every seed row fills NomeMoeda in upper case, and a few
		/// names keep accented letters.
		/// </summary>
		TableAdapterField m_NomeMoeda = new TableAdapterField(FieldsName.NomeMoeda, FieldsDescription.NomeMoeda, 60);
		TableAdapterField m_CodigoPaisOrigem = new TableAdapterField(FieldsName.CodigoPaisOrigem, FieldsDescription.CodigoPaisOrigem, DbType.Int32);
        /// <summary>
        /// CurrCode is the only column that no seed row fills. The update handler treats a null or
        /// empty CurrCode as unassigned and then skips the uniqueness test.
        /// </summary>
        TableAdapterField m_CurrCode = new TableAdapterField(FieldsName.CurrCode, FieldsDescription.CurrCode, 10);
        /// <summary>
        /// This constructor runs for every instance: each of the 147 seed rows built in the load
        /// handler, and every copy made by the copy constructor. As a result, every instance
        /// subscribes its own pair of handlers to its own events. The false argument and the
        /// InicialValue flag are passed on to the base class and not read again here.
        /// </summary>
        public ConfigMoedaSiscoserv()
            : base(Definition.TableName, false)
        {
            InicialValue = true;
            // Subscribing inside the constructor, rather than leaving it to callers, means any
            // instance, however it is created, runs the empty-table seed check before loading
            // values and the CurrCode check before updating. Neither handler works unless this
            // subscription happens.
            OnBeforeLoadValues += ConfigMoedaSISC_OnBeforeLoadValues;
            OnBeforeUpdate += ConfigMoedaSISC_OnBeforeUpdate;

        }

        /// <summary>
        /// Rejects a save when the same non-empty CurrCode is already stored on another row. For
        /// example, suppose row ID 7 is saved with CurrCode USD while row ID 3 already holds USD.
        /// GetAll returns row 3, ID 3 is not 7, and the handler throws. If row 7 is the only stored
        /// row with USD, the single match has ID 7, Any finds nothing, and the handler returns
        /// normally.
        /// </summary>
        private void ConfigMoedaSISC_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            // Queries by equality on the CurrCode column, using this instance's value at the
            // moment the handler runs. The query runs even when CurrCode is empty, but the
            // condition below then discards its result.
            var configMoedas = DBTaxOne.GetAll<ConfigMoedaSiscoserv>(
                new KeyValuePair<string, object>(FieldsName.CurrCode, CurrCode)
            );

            // The IsNullOrEmpty test is evaluated first, so rows without a CurrCode may share the
            // empty value freely; this includes every seed row. A matching row with the same ID as
            // this record is ignored, which is why re-saving a record that keeps its own CurrCode
            // passes the check.
            if (!string.IsNullOrEmpty(CurrCode) && configMoedas.Any(c => c.ID != ID))
            {
                // The Portuguese message is the only report of the conflict. The handler itself
                // changes no row before throwing.
                throw new Exception("A mesma moeda SAP não pode ser selecionado em mais de um registro.");
            }
        }

        /// <summary>
        /// Seeds the table on first use. It reads every stored row and builds the seed list only
        /// when there are none. Once any row exists, whatever its content, the handler returns
        /// early and leaves InicialValues untouched, so rows that are already stored never cause
        /// the seed list to be built again.
        /// </summary>
        private void ConfigMoedaSISC_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Unlike the update handler's call, this GetAll has no filter. A single stored row of
            // any kind is therefore enough to skip seeding.
            var configMoedasSISC = DBTaxOne.GetAll<ConfigMoedaSiscoserv>();

            // This early return is the only path that leaves InicialValues unset by this handler.
            if (configMoedasSISC.Any()) return;

            // The list is typed as TableAdapter so it can be assigned straight to the inherited
            // InicialValues at the end. Because this local has the same name, it hides the
            // inherited member inside the method, which is why the final assignment must say base.
            List<TableAdapter> InicialValues = new List<TableAdapter>();

            // Each seed row sets only CodigoMoeda, NomeMoeda and CodigoPaisOrigem; ID and CurrCode
            // stay at whatever their unset fields return. The 147 entries run in strictly
            // ascending CodigoMoeda order with no repeats, from 5 here to 998 at the end. To keep
            // that order, insert any new entry at its numeric position.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 5,
                NomeMoeda = "AFEGANE/AFEGANIST",
                CodigoPaisOrigem = 13
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 15,
                NomeMoeda = "BATH",
                CodigoPaisOrigem = 776
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 20,
                NomeMoeda = "BALBOA",
                CodigoPaisOrigem = 580
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 26,
                NomeMoeda = "BOLIVAR FORTE/VEN",
                CodigoPaisOrigem = 850
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 30,
                NomeMoeda = "BOLIVIANO/BOLIVIA",
                CodigoPaisOrigem = 97
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 35,
                NomeMoeda = "CEDI",
                CodigoPaisOrigem = 289
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 40,
                NomeMoeda = "COLON COSTARRIQUENHO",
                CodigoPaisOrigem = 196
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 45,
                NomeMoeda = "COLON SALVADORENHO",
                CodigoPaisOrigem = 687
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 50,
                NomeMoeda = "CORDOBA NICARAGUESA",
                CodigoPaisOrigem = 521
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 55,
                NomeMoeda = "COROA DINAM/DINAM",
                CodigoPaisOrigem = 232
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 57,
                NomeMoeda = "COROA DA ESTONIA",
                CodigoPaisOrigem = 251
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 60,
                NomeMoeda = "COROA ISLANDESA",
                CodigoPaisOrigem = 379
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 65,
                NomeMoeda = "COROA NORUE/NORUE",
                CodigoPaisOrigem = 538
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 70,
                NomeMoeda = "COROA SUECA/SUECI",
                CodigoPaisOrigem = 764
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 75,
                NomeMoeda = "COROA TCHECA",
                CodigoPaisOrigem = 791
            });

            // First of ten seed rows whose CodigoPaisOrigem is 0. The others have CodigoMoeda 133,
            // 138, 215, 370, 372, 380, 918, 978 and 998.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 85,
                NomeMoeda = "CRUZEIRO REAL",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 88,
                NomeMoeda = "CUPON GEORGIANO",
                CodigoPaisOrigem = 291
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 90,
                NomeMoeda = "DALASI",
                CodigoPaisOrigem = 285
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 95,
                NomeMoeda = "DINAR ARGELINO",
                CodigoPaisOrigem = 59
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 100,
                NomeMoeda = "DINAR COVEITEANO",
                CodigoPaisOrigem = 198
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 105,
                NomeMoeda = "DINAR DE BAHREIN",
                CodigoPaisOrigem = 80
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 110,
                NomeMoeda = "DINAR IEMENITA",
                CodigoPaisOrigem = 358
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 115,
                NomeMoeda = "DINAR/IRAQUE",
                CodigoPaisOrigem = 369
            });

            // CodigoPaisOrigem 388 appears again on CodigoMoeda 988. Country codes repeat across
            // the seed list, unlike CodigoMoeda.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 120,
                NomeMoeda = "DINAR IUGOSLAVO",
                CodigoPaisOrigem = 388
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 125,
                NomeMoeda = "DINAR JORDANIANO",
                CodigoPaisOrigem = 403
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 130,
                NomeMoeda = "DINAR LIBIO",
                CodigoPaisOrigem = 438
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 132,
                NomeMoeda = "DINAR/MACEDONIA",
                CodigoPaisOrigem = 449
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 133,
                NomeMoeda = "DINAR SERVIO/SERV",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 134,
                NomeMoeda = "DINAR/SUDAO",
                CodigoPaisOrigem = 759
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 135,
                NomeMoeda = "DINAR TUNISIANO",
                CodigoPaisOrigem = 820
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 138,
                NomeMoeda = "DIREITO ESPECIAL",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 139,
                NomeMoeda = "DIRHAM DE MARROCOS",
                CodigoPaisOrigem = 474
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 145,
                NomeMoeda = "DIRHAM EMIR.ARABES",
                CodigoPaisOrigem = 244
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 150,
                NomeMoeda = "DOLAR AUSTRALIANO",
                CodigoPaisOrigem = 69
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 155,
                NomeMoeda = "DOLAR/BAHAMAS",
                CodigoPaisOrigem = 77
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 160,
                NomeMoeda = "DOLAR/BERMUDAS",
                CodigoPaisOrigem = 90
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 165,
                NomeMoeda = "DOLAR CANADENSE",
                CodigoPaisOrigem = 149
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 170,
                NomeMoeda = "DOLAR DA GUIANA",
                CodigoPaisOrigem = 337
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 173,
                NomeMoeda = "DÓLAR DA NAMÍBIA",
                CodigoPaisOrigem = 507
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 175,
                NomeMoeda = "DOLAR DE BARBADOS",
                CodigoPaisOrigem = 83
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 185,
                NomeMoeda = "DOLAR BRUNEI",
                CodigoPaisOrigem = 108
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 190,
                NomeMoeda = "DOLAR/CAYMAN",
                CodigoPaisOrigem = 137
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 195,
                NomeMoeda = "DOLAR DE CINGAPURA",
                CodigoPaisOrigem = 741
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 200,
                NomeMoeda = "DOLAR/FIJI",
                CodigoPaisOrigem = 870
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 205,
                NomeMoeda = "DOLAR DE HONG-KONG",
                CodigoPaisOrigem = 351
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 210,
                NomeMoeda = "DOLAR DE TRINIDADE",
                CodigoPaisOrigem = 815
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 215,
                NomeMoeda = "DOLAR DO CARIBE O",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 217,
                NomeMoeda = "DOLAR DE ZIMBABUE",
                CodigoPaisOrigem = 665
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 220,
                NomeMoeda = "DOLAR DOS EUA",
                CodigoPaisOrigem = 249
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 225,
                NomeMoeda = "DOLAR ETIOPE",
                CodigoPaisOrigem = 253
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 230,
                NomeMoeda = "DOLAR JAMAICANO",
                CodigoPaisOrigem = 391
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 235,
                NomeMoeda = "DOLAR/LIBERIA",
                CodigoPaisOrigem = 434
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 245,
                NomeMoeda = "DOLAR/NOVA ZELAND",
                CodigoPaisOrigem = 548
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 255,
                NomeMoeda = "DOLAR/SURINAME",
                CodigoPaisOrigem = 770
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 260,
                NomeMoeda = "DONGUE/VIETNAN",
                CodigoPaisOrigem = 858
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 275,
                NomeMoeda = "DRAM/ARMENIA REP",
                CodigoPaisOrigem = 64
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 325,
                NomeMoeda = "FLORIM/ANT. HOLAN",
                CodigoPaisOrigem = 47
            });

            // CodigoPaisOrigem 355 is shared with DOLAR-HUNGRIA at CodigoMoeda 984.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 345,
                NomeMoeda = "FORINT",
                CodigoPaisOrigem = 355
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 361,
                NomeMoeda = "FRANCO BELGA FINAN.",
                CodigoPaisOrigem = 87
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 365,
                NomeMoeda = "FRANCO DE BURUNDI",
                CodigoPaisOrigem = 115
            });

            // The three consecutive rows 370, 372 and 380 all carry CodigoPaisOrigem 0.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 370,
                NomeMoeda = "FRANCO/COM.FIN.AF",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 372,
                NomeMoeda = "FRANCO/CFA OESTE",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 380,
                NomeMoeda = "FRANCO COL FRANC",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 398,
                NomeMoeda = "FRANCFRANCO GUINÉ",
                CodigoPaisOrigem = 329
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 405,
                NomeMoeda = "FR.MALGAXE/MADAGA",
                CodigoPaisOrigem = 450
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 410,
                NomeMoeda = "FRANCO MALI",
                CodigoPaisOrigem = 464
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 420,
                NomeMoeda = "FRANCO DE RUANDA",
                CodigoPaisOrigem = 675
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 425,
                NomeMoeda = "FRANCO SUICO",
                CodigoPaisOrigem = 767
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 440,
                NomeMoeda = "GOURDE",
                CodigoPaisOrigem = 341
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 450,
                NomeMoeda = "GUARANI",
                CodigoPaisOrigem = 586
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 470,
                NomeMoeda = "IENE",
                CodigoPaisOrigem = 399
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 485,
                NomeMoeda = "LAT",
                CodigoPaisOrigem = 427
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 495,
                NomeMoeda = "LEMPIRA",
                CodigoPaisOrigem = 345
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 500,
                NomeMoeda = "LEONE",
                CodigoPaisOrigem = 735
            });

            // CodigoPaisOrigem 670 appears again on DOLAR-ROMENIA at 992.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 506,
                NomeMoeda = "NOVO LEU/ROMENIA",
                CodigoPaisOrigem = 670
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 535,
                NomeMoeda = "LIBRA EGIPCIA",
                CodigoPaisOrigem = 240
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 540,
                NomeMoeda = "LIBRA ESTERLINA",
                CodigoPaisOrigem = 628
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 555,
                NomeMoeda = "LIBRA ISRAELENSE",
                CodigoPaisOrigem = 383
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 560,
                NomeMoeda = "LIBRA LIBANESA",
                CodigoPaisOrigem = 431
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 575,
                NomeMoeda = "LIBRA SIRIA",
                CodigoPaisOrigem = 744
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 601,
                NomeMoeda = "LITA",
                CodigoPaisOrigem = 442
            });

            // MARCO uses CodigoPaisOrigem 25, the same value as DOLAR-EX-ALEM.ORI at 980.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 605,
                NomeMoeda = "MARCO",
                CodigoPaisOrigem = 25
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 607,
                NomeMoeda = "MANAT",
                CodigoPaisOrigem = 73
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 608,
                NomeMoeda = "NOVO MANAT TURCOM",
                CodigoPaisOrigem = 824
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 620,
                NomeMoeda = "METICAL",
                CodigoPaisOrigem = 505
            });

            // Same CodigoPaisOrigem 505 as METICAL just above. Nothing in this class, including
            // the update check, tests CodigoPaisOrigem for uniqueness, so two rows with one
            // country code raise no error.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 622,
                NomeMoeda = "NOVA METICAL/MOCA",
                CodigoPaisOrigem = 505
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 625,
                NomeMoeda = "NAKFA/ERITREIA",
                CodigoPaisOrigem = 243
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 630,
                NomeMoeda = "NAIRA/NIGERIA",
                CodigoPaisOrigem = 528
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 635,
                NomeMoeda = "CUANZA/ANGOLA",
                CodigoPaisOrigem = 40
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 640,
                NomeMoeda = "NOVO DOLAR TAIWAN",
                CodigoPaisOrigem = 161
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 642,
                NomeMoeda = "NOVA LIRA/TURQUIA",
                CodigoPaisOrigem = 827
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 660,
                NomeMoeda = "NOVO SOL/PERU",
                CodigoPaisOrigem = 589
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 680,
                NomeMoeda = "PAANGA",
                CodigoPaisOrigem = 810
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 685,
                NomeMoeda = "PATACA/MACAU",
                CodigoPaisOrigem = 447
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 706,
                NomeMoeda = "PESO ARGENTINO",
                CodigoPaisOrigem = 63
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 715,
                NomeMoeda = "PESO CHILENO",
                CodigoPaisOrigem = 158
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 720,
                NomeMoeda = "PESO COLOMBIANO",
                CodigoPaisOrigem = 169
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 730,
                NomeMoeda = "PESO DOMINICANO",
                CodigoPaisOrigem = 647
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 735,
                NomeMoeda = "PESO FILIPINO",
                CodigoPaisOrigem = 267
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 738,
                NomeMoeda = "PESO/GUINE BISSAU",
                CodigoPaisOrigem = 334
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 741,
                NomeMoeda = "PESO/MEXICO",
                CodigoPaisOrigem = 493
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 745,
                NomeMoeda = "PESO/URUGUAIO",
                CodigoPaisOrigem = 845
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 760,
                NomeMoeda = "QUACHA DE MALAVI",
                CodigoPaisOrigem = 458
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 765,
                NomeMoeda = "QUACHA DE ZAMBIA",
                CodigoPaisOrigem = 890
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 770,
                NomeMoeda = "QUETZAL",
                CodigoPaisOrigem = 317
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 775,
                NomeMoeda = "QUIATE/BIRMANIA",
                CodigoPaisOrigem = 93
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 776,
                NomeMoeda = "KARBOVANETS",
                CodigoPaisOrigem = 831
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 785,
                NomeMoeda = "RANDE",
                CodigoPaisOrigem = 756
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 790,
                NomeMoeda = "REAL/BRASIL",
                CodigoPaisOrigem = 105
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 795,
                NomeMoeda = "IUAN RENMIMBI",
                CodigoPaisOrigem = 160
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 800,
                NomeMoeda = "RIAL DE CATAR",
                CodigoPaisOrigem = 154
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 805,
                NomeMoeda = "RIAL/OMA",
                CodigoPaisOrigem = 556
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 810,
                NomeMoeda = "RIAL IEMENITA",
                CodigoPaisOrigem = 357
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 815,
                NomeMoeda = "RIAL/IRAN, REP",
                CodigoPaisOrigem = 372
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 820,
                NomeMoeda = "RIAL SAUDITA",
                CodigoPaisOrigem = 53
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 828,
                NomeMoeda = "RINGGIT (MALASIA)",
                CodigoPaisOrigem = 455
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 830,
                NomeMoeda = "RUBLO",
                CodigoPaisOrigem = 840
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 840,
                NomeMoeda = "RUPIA DE MAURICIO",
                CodigoPaisOrigem = 485
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 845,
                NomeMoeda = "RUPIA DE NEPAL",
                CodigoPaisOrigem = 517
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 855,
                NomeMoeda = "RUPIA DE SRILANKA",
                CodigoPaisOrigem = 750
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 860,
                NomeMoeda = "RUPIA INDIANA",
                CodigoPaisOrigem = 361
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 865,
                NomeMoeda = "RUPIA DA INDONESIA",
                CodigoPaisOrigem = 365
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 875,
                NomeMoeda = "RUPIA PAQUISTANES",
                CodigoPaisOrigem = 576
            });

            // CodigoPaisOrigem 383 is shared by three seed rows: LIBRA ISRAELENSE at 555, this
            // SHEKEL row at 880, and DOLAR-ISRAEL at 986.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 880,
                NomeMoeda = "SHEKEL",
                CodigoPaisOrigem = 383
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 892,
                NomeMoeda = "SOM QUIRGUISTAO",
                CodigoPaisOrigem = 625
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 893,
                NomeMoeda = "SOM/UZBEQUISTAO",
                CodigoPaisOrigem = 847
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 895,
                NomeMoeda = "SUCRE",
                CodigoPaisOrigem = 239
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 905,
                NomeMoeda = "TACA/BANGLADESH",
                CodigoPaisOrigem = 81
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 913,
                NomeMoeda = "TENGE/CASAQISTAO",
                CodigoPaisOrigem = 153
            });

            // CodigoPaisOrigem 158 is also used by PESO CHILENO at 715.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 916,
                NomeMoeda = "UNID FOMENTO CHIL",
                CodigoPaisOrigem = 158
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 918,
                NomeMoeda = "UNID.MONET.EUROP.",
                CodigoPaisOrigem = 0
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 930,
                NomeMoeda = "WON",
                CodigoPaisOrigem = 190
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 950,
                NomeMoeda = "XELIM DE QUENIA",
                CodigoPaisOrigem = 623
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 955,
                NomeMoeda = "XELIM DE UGANDA",
                CodigoPaisOrigem = 833
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 960,
                NomeMoeda = "XELIM SOMALIANO",
                CodigoPaisOrigem = 748
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 970,
                NomeMoeda = "ZAIRE",
                CodigoPaisOrigem = 888
            });

            // CodigoPaisOrigem 603 appears again on DOLAR-POLONIA at 990.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 975,
                NomeMoeda = "ZLOTY/POLONIA",
                CodigoPaisOrigem = 603
            });

            // CodigoPaisOrigem is 0 again here. Neither handler reads this column, so a 0 gets no
            // special handling anywhere in this class.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 978,
                NomeMoeda = "EURO/COM.EUROPEIA",
                CodigoPaisOrigem = 0
            });

            // From 980 to 992 the names share a DOLAR- prefix. Several of these rows reuse an
            // earlier row's country code: 980 reuses 25 from 605, 984 reuses 355 from 345, 986
            // reuses 383 from 555 and 880, 988 reuses 388 from 120, 990 reuses 603 from 975, and
            // 992 reuses 670 from 506. Rows 982 and 983 have codes of their own.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 980,
                NomeMoeda = "DOLAR-EX-ALEM.ORI",
                CodigoPaisOrigem = 25
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 982,
                NomeMoeda = "DOLAR-BULGARIA",
                CodigoPaisOrigem = 111
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 983,
                NomeMoeda = "DOLAR-GRECIA",
                CodigoPaisOrigem = 301
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 984,
                NomeMoeda = "DOLAR-HUNGRIA",
                CodigoPaisOrigem = 355
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 986,
                NomeMoeda = "DOLAR-ISRAEL",
                CodigoPaisOrigem = 383
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 988,
                NomeMoeda = "DOLAR-IUGOSLAVIA",
                CodigoPaisOrigem = 388
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 990,
                NomeMoeda = "DOLAR-POLONIA",
                CodigoPaisOrigem = 603
            });

            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 992,
                NomeMoeda = "DOLAR-ROMENIA",
                CodigoPaisOrigem = 670
            });

            // Last and highest CodigoMoeda, 998, with CodigoPaisOrigem 0. A new entry belongs
            // above this one if the list is to stay ascending.
            InicialValues.Add(new ConfigMoedaSiscoserv()
            {
                CodigoMoeda = 998,
                NomeMoeda = "DOLAR OURO",
                CodigoPaisOrigem = 0
            });

            // This single assignment is the handler's only effect when the table is empty. The
            // list is built completely before it, so the base never sees a partly filled list from
            // this method.
            base.InicialValues = InicialValues;
        }


        /// <summary>
        /// Copies another record's values into a new instance. Chaining to this() first creates all
        /// five field objects and subscribes both handlers before CopyBy runs, so the copy seeds
        /// and validates exactly like any other instance.
        /// </summary>
        public ConfigMoedaSiscoserv(ConfigMoedaSiscoserv pConfigMoedaSISC)
            : this()
        {
            CopyBy(pConfigMoedaSISC);
        }

		/// <summary>
		/// The update handler uses ID to decide which matching row counts as this record itself.
		/// Giving a copy the ID of another row therefore changes which row the CurrCode check
		/// ignores.
		/// </summary>
		public int ID {
			get => m_ID.GetInt32();
			set => m_ID.Value = value;
		}
		/// <summary>
		/// Every property follows the same pattern: the getter converts the field's stored value
		/// with GetInt32 or GetString, and the setter assigns the incoming value to the field's
		/// Value unchanged, with no checks.
		/// </summary>
		public int CodigoMoeda {
			get => m_CodigoMoeda.GetInt32();
			set => m_CodigoMoeda.Value = value;
		}
		/// <summary>
		/// Each seed row sets NomeMoeda. Nothing in this class requires it to be non-empty on
		/// update.
		/// </summary>
		public string NomeMoeda {
			get => m_NomeMoeda.GetString();
			set => m_NomeMoeda.Value = value;
		}
		/// <summary>
		/// Not checked for uniqueness anywhere in this class; the seed list itself repeats several
		/// values, such as 383, 505 and 158.
		/// </summary>
		public int CodigoPaisOrigem {
			get => m_CodigoPaisOrigem.GetInt32();
			set => m_CodigoPaisOrigem.Value = value;
		}
        /// <summary>
        /// This is the value the update handler filters on. The query reads the property when the
        /// handler runs, so a CurrCode assigned before the update is the one compared against
        /// stored rows.
        /// </summary>
        public string CurrCode
        {
            get => m_CurrCode.GetString();
            set => m_CurrCode.Value = value;
        }
    }
}
