/*
 * Creates SAP Business One user-defined metadata through the DI API Company object. It adds a
 * master-data table for fuel origin with date and item fields, a lines table with state, import
 * indicator and percentage fields, and a numeric field on system table INV1 that is linked to the
 * master table. AddIndImportacao runs these steps in order, since each table must exist before its
 * fields and the master table must exist before the INV1 link. Every step first checks whether the
 * table or field exists, so a repeat run adds only what is missing. DI API failures are thrown as
 * exceptions carrying the company's last error code and description.
 */
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using GaldeZa.DI.SboUserTables;

namespace GaldeZa.DI.Entidades
{
    public class ServicoIndicadorDeImportacao
    {
        /// <summary>
        /// Connected company used for every metadata object and for reading its last error;
        /// ExisteCampo also reads its CompanyDB.
        /// </summary>
        private readonly Company _company;
        /// <summary>
        /// User table names without the @ prefix; CriarCampo adds that prefix when checking CUFD.
        /// </summary>
        private const string TABELA_ORIGEM_COMB = "TX_ORGCOMB";
        private const string TABELA_ORIGEM_COMB_ITEM = "TX_ORGCOMBLINHA";


        public ServicoIndicadorDeImportacao(Company company)
        {
            _company = company;
        }

        public void AddIndImportacao()
        {

            var tabelaOrig = new SboUserTables.UserTable()
            {
                TableName = TABELA_ORIGEM_COMB,
                TableDescription = "Origem do Combustível",
                TableType = BoUTBTableType.bott_MasterData
            };
            this.CriarTabelaDeUsuario(tabelaOrig);


            this.CriarCampo(this.DataReferencia(), this.ItemCode());


            var tabelaOrigItem = new SboUserTables.UserTable()
            {
                TableName = TABELA_ORIGEM_COMB_ITEM,
                TableDescription = "Origem do Combustível Linha",
                TableType = BoUTBTableType.bott_MasterDataLines
            };
            this.CriarTabelaDeUsuario(tabelaOrigItem);

            // Fields of the lines table, created only after that table exists.
            this.CriarCampo(this.Uf(), this.IndImportacao(), this.PercentualUf());

            // Linked to the master table, so it is created last, after that table exists.
            this.CriarCampoSap(this.OrigemCombustivel());

        }

        /// <summary>
        /// Adds the table only when GetByKey finds no table by that name, so an existing table's
        /// description and type are left as they are. A nonzero Add result throws with the last
        /// error code and description.
        /// </summary>
        public void CriarTabelaDeUsuario(SboUserTables.UserTable tabela)
        {
            // Waits for pending finalizers and forces a collection so earlier metadata COM
            // wrappers are released before a new one is obtained; the finally block does the same
            // afterwards.
            GC.WaitForPendingFinalizers();
            GC.Collect();

            var p_oUTBMD = _company.GetBusinessObject(BoObjectTypes.oUserTables) as UserTablesMD;

            try
            {
                if (p_oUTBMD.GetByKey(tabela.TableName) == false)
                {
                    p_oUTBMD.TableName = tabela.TableName;
                    p_oUTBMD.TableDescription = tabela.TableDescription;
                    p_oUTBMD.TableType = tabela.TableType;

                    if (p_oUTBMD.Add() != 0)
                    {
                        throw new Exception(string.Format("{0} - {1}", _company.GetLastErrorCode(), _company.GetLastErrorDescription()));
                    }
                }
            }
            finally
            {
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Used for fields on system tables: the existence check takes SboTableName as it is,
        /// without the @ prefix that CriarCampo adds for user tables.
        /// </summary>
        private void CriarCampoSap(UserField item)
        {
            try
            {
                GC.WaitForPendingFinalizers();
                GC.Collect();

                // Returns early without creating any metadata object when the field already
                // exists; the finally block still runs.
                if (this.ExisteCampo(item.SboTableName, item.FieldName))
                {
                    return;
                }

                var p_oUserFieldMD = _company.GetBusinessObject(BoObjectTypes.oUserFields) as UserFieldsMD;
                p_oUserFieldMD.TableName = item.SboTableName;
                p_oUserFieldMD.Name = item.FieldName;
                p_oUserFieldMD.Description = item.FieldDescription;
                p_oUserFieldMD.Type = item.Type;
                p_oUserFieldMD.SubType = item.SubType;

                // An EditSize of 0 leaves the DI API default size in place.
                if (item.EditSize != 0)
                {
                    p_oUserFieldMD.EditSize = item.EditSize;
                }

                p_oUserFieldMD.Mandatory = item.Mandatory;

                if (!string.IsNullOrEmpty(item.LinkedTo))
                {
                    p_oUserFieldMD.LinkedTable = item.LinkedTo;
                }

                // The first valid value goes into the line ValidValues already has, and Add is
                // called before each later one. For {"0","Nacional"}, {"1","Importação"}, that
                // gives two lines with one Add call.
                if (item.ValidValues != null)
                {
                    bool isFirst = true;

                    foreach (var valid in item.ValidValues)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            p_oUserFieldMD.ValidValues.Add();
                        }

                        p_oUserFieldMD.ValidValues.Value = valid.Key;
                        p_oUserFieldMD.ValidValues.Description = valid.Value;
                    }
                }

                // A nonzero result means failure and throws with the last error code and
                // description; the finally block still runs its collection afterwards.
                if (p_oUserFieldMD.Add() != 0)
                {
                    throw new Exception(string.Format("{0} - {1}", _company.GetLastErrorCode(), _company.GetLastErrorDescription()));
                }
            }
            finally
            {
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Creates, in argument order, each given field that ExisteCampo does not find under "@"
        /// plus its table name. The first failing Add throws and stops the remaining fields.
        /// </summary>
        private void CriarCampo(params UserField[] campos)
        {
            try
            {
                GC.WaitForPendingFinalizers();
                GC.Collect();

                foreach (var tabelaCampos in campos)
                {
                    if (!this.ExisteCampo("@" + tabelaCampos.SboTableName, tabelaCampos.FieldName))
                    {
                        var p_oUserFieldMD = _company.GetBusinessObject(BoObjectTypes.oUserFields) as UserFieldsMD;
                        p_oUserFieldMD.TableName = tabelaCampos.SboTableName;
                        p_oUserFieldMD.Name = tabelaCampos.FieldName;
                        p_oUserFieldMD.Description = tabelaCampos.FieldDescription;
                        p_oUserFieldMD.Type = tabelaCampos.Type;
                        p_oUserFieldMD.SubType = tabelaCampos.SubType;

                        if (tabelaCampos.EditSize != 0)
                        {
                            p_oUserFieldMD.EditSize = tabelaCampos.EditSize;
                        }

                        p_oUserFieldMD.Mandatory = tabelaCampos.Mandatory;

                        if (!string.IsNullOrEmpty(tabelaCampos.LinkedTo))
                        {
                            p_oUserFieldMD.LinkedTable = tabelaCampos.LinkedTo;
                        }

                        if (tabelaCampos.ValidValues != null)
                        {
                            bool isFirst = true;

                            foreach (var valid in tabelaCampos.ValidValues)
                            {
                                if (isFirst)
                                {
                                    isFirst = false;
                                }
                                else
                                {
                                    p_oUserFieldMD.ValidValues.Add();
                                }

                                p_oUserFieldMD.ValidValues.Value = valid.Key;
                                p_oUserFieldMD.ValidValues.Description = valid.Value;
                            }
                        }

                        if (p_oUserFieldMD.Add() != 0)
                        {
                            throw new Exception(string.Format("{0} - {1}", _company.GetLastErrorCode(), _company.GetLastErrorDescription()));
                        }
                        // Releases the metadata object after each successful Add, before the next
                        // field's object is obtained.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(p_oUserFieldMD);
                    }
                }
            }
            finally
            {
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Queries CUFD in the company database for a row with this TableID and AliasID. Quotes in
        /// either name are doubled so they stay inside the string literals, and a null name becomes
        /// an empty one.
        /// </summary>
        public bool ExisteCampo(string tabela, string campo)
        {
            var sqlGen = Obberel.DI.SqlDialects.SqlDialectFactory.Generator;

            var p_FullEntryName = sqlGen.MakeFullTableName(_company.CompanyDB, "CUFD");

            // FieldID + 1 makes a match on FieldID 0 return 1 rather than 0, because 0 is read as
            // not found below.
            var sql = "Select " + sqlGen.SetQuote("FieldID") + " + 1 From " + p_FullEntryName +
                      " Where " + sqlGen.SetQuote("TableID") + " = '" + tabela?.Replace("'", "''") + "' " +
                      " And " + sqlGen.SetQuote("AliasID") + " = '" + campo?.Replace("'", "''") + "'";

            return Obberel.DI.Connection.Instance.SqlExecuteScalar<int>(sql) != 0;
        }


        /// <summary>
        /// Optional date field of the master table, with no EditSize, so the default applies.
        /// </summary>
        private UserField DataReferencia()
        {
            return new UserField
            {
                FieldDescription = "Data de Referência",
                SboTableName = TABELA_ORIGEM_COMB,
                FieldName = "TX_DataRef",
                Mandatory = BoYesNoEnum.tNO,
                Type = BoFieldTypes.db_Date
            };
        }


        /// <summary>
        /// Optional 50-character item code on the master table.
        /// </summary>
        public UserField ItemCode()
        {
            return new UserField
            {
                FieldDescription = "Item",
                SboTableName = TABELA_ORIGEM_COMB,
                FieldName = "TX_ItemCode",
                Mandatory = BoYesNoEnum.tNO,
                Type = BoFieldTypes.db_Alpha,
                EditSize = 50
            };
        }

        /// <summary>
        /// Two-character field on the lines table whose valid values are the listed state codes,
        /// each described by its state name; EditSize 2 fits the two-digit keys.
        /// </summary>
        private UserField Uf()
        {
            return new UserField
            {
                FieldDescription = "UF",
                SboTableName = TABELA_ORIGEM_COMB_ITEM,
                EditSize = 2,
                Type = BoFieldTypes.db_Alpha,
                Mandatory = BoYesNoEnum.tNO,
                FieldName = "TX_Uf",
                ValidValues = new Dictionary<string, string>
                {
                    { "12", "Acre" },
                    { "27", "Alagoas" },
                    { "16", "Amapá" },
                    { "13", "Amazonas" },
                    { "29", "Bahia" },
                    { "23", "Ceará" },
                    { "53", "Distrito Federal" },
                    { "32", "Espírito Santo" },
                    { "52", "Goiás" },
                    { "21", "Maranhão" },
                    { "51", "Mato Grosso" },
                    { "50", "Mato Grosso do Sul" },
                    { "31", "Minas Gerais" },
                    { "15", "Pará" },
                    { "25", "Paraíba" },
                    { "41", "Paraná" },
                    { "26", "Pernambuco" },
                    { "22", "Piauí" },
                    { "33", "Rio de Janeiro" },
                    { "24", "Rio Grande do Norte" },
                    { "43", "Rio Grande do Sul" },
                    { "11", "Rondônia" },
                    { "14", "Roraima" },
                    { "42", "Santa Catarina" },
                    { "35", "São Paulo" },
                    { "28", "Sergipe" },
                    { "17", "Tocantins" }
                }
            };
        }

        /// <summary>
        /// One-character field on the lines table restricted to 0 or 1.
        /// </summary>
        private UserField IndImportacao()
        {
            return new UserField
            {
                FieldDescription = "Indicador de Importação",
                SboTableName = TABELA_ORIGEM_COMB_ITEM,
                EditSize = 1,
                Type = BoFieldTypes.db_Alpha,
                Mandatory = BoYesNoEnum.tNO,
                FieldName = "TX_IndImp",
                ValidValues = new Dictionary<string, string>
                {
                    { "0", "Nacional" },
                    { "1", "Importação" }
                }
            };
        }
        /// <summary>
        /// Float field with the percentage subtype on the lines table; EditSize 11 is set
        /// explicitly.
        /// </summary>
        public UserField PercentualUf()
        {
            return new UserField
            {
                FieldDescription = "Percentual UF",
                SboTableName = TABELA_ORIGEM_COMB_ITEM,
                FieldName = "TX_PercUf",
                Mandatory = BoYesNoEnum.tNO,
                EditSize = 11,
                Type = BoFieldTypes.db_Float,
                SubType = BoFldSubTypes.st_Percentage
            };
        }

        /// <summary>
        /// Numeric field on INV1 whose LinkedTo names the master table without the @ prefix. It
        /// goes through CriarCampoSap because INV1 is a system table.
        /// </summary>
        public UserField OrigemCombustivel()
        {
            return new UserField()
            {
                FieldDescription = "Orígem Comb.",
                SboTableName = "INV1",
                FieldName = "TX_OrComb",
                Mandatory = BoYesNoEnum.tNO,
                Type = BoFieldTypes.db_Numeric,
                EditSize = 11,
                LinkedTo = TABELA_ORIGEM_COMB
            };
        }
    }

    /// <summary>
    /// Plain description of a user field; LinkedTo and DefaultValue start as empty strings and
    /// ValidValues as null.
    /// </summary>
    public class UserFieldModel
    {
        public string TableName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public SAPbobsCOM.BoFieldTypes Type { get; set; }
        public SAPbobsCOM.BoFldSubTypes SubType { get; set; }
        public int EditSize { get; set; }
        public string LinkedTo { get; set; } = "";
        public Dictionary<string, string> ValidValues { get; set; }
        public string DefaultValue { get; set; } = "";

        /// <summary>
        /// Leaves SubType at the enum default.
        /// </summary>
        public UserFieldModel(string pTableName, string pName, string pDescription, SAPbobsCOM.BoFieldTypes pType,
            int pEditSize = 0)
        {
            TableName = pTableName;
            Name = pName;
            Description = pDescription;
            Type = pType;
            EditSize = pEditSize;
        }

        public UserFieldModel(string pTableName, string pName, string pDescription, SAPbobsCOM.BoFieldTypes pType,
            SAPbobsCOM.BoFldSubTypes pSubType, int pEditSize = 0)
        {
            TableName = pTableName;
            Name = pName;
            Description = pDescription;
            Type = pType;
            SubType = pSubType;
            EditSize = pEditSize;
        }

        /// <summary>
        /// Chains to the first constructor, then assigns the same five values again before adding
        /// ValidValues and DefaultValue.
        /// </summary>
        public UserFieldModel(string pTableName, string pName, string pDescription, SAPbobsCOM.BoFieldTypes pType, int pEditSize = 0,
            Dictionary<string, string> validValues = null, string defaultValue = "")
            : this(pTableName, pName, pDescription, pType, pEditSize)
        {
            TableName = pTableName;
            Name = pName;
            Description = pDescription;
            Type = pType;
            EditSize = pEditSize;
            ValidValues = validValues;
            DefaultValue = defaultValue;
        }
    }
}
