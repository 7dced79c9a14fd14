/*
 * Defines the EntidadesRef table, whose rows pair a two-character code with a description, and
 * fills it with a fixed set of reference entities from the handler attached to the base
 * OnAfterCreate event. That handler builds 32 new records and passes them together to SaveLines:
 * five numeric codes, 00 to 04, followed by 27 two-letter state codes. The ID and Descricao
 * properties read and write through their TableAdapterField objects. GetByKey(string) loads a row
 * by first placing the key in ID and then calling the base lookup.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Obberel.DI;
using Obberel.DI.Data;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Definições das Entdades de Referencia
    /// </summary>
    public class EntidadesRef : TableAdapter
    {
        #region Fields
        /// <summary>
        /// Key column, declared with DbType.String followed by the argument 2; every code seeded
        /// below is exactly two characters long.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.String, 2, null, true, false);
        /// <summary>
        /// Description column, given only its name, a null second argument and 200; the longest
        /// seeded description is well under 200 characters.
        /// </summary>
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 200);

        #endregion
        #region Struct
        /// <summary>
        /// Campos da entidade
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Campo ID
            /// </summary>
            public static readonly string ID = "ID";
            /// <summary>
            /// Campo Descricao
            /// </summary>
            public static readonly string Descricao = "Descricao";
        }
        #endregion Struct
        #region Construct
        /// <summary>
        /// Construtor da classe EntidadesRef
        /// </summary>
        public EntidadesRef() : base("EntidadesRef", false)
        {
            // The handler is attached to every instance here, but no row is inserted until the
            // base class raises OnAfterCreate.
            base.OnAfterCreate += EntidadesRef_OnAfterCreate;
        }
        #endregion Construct
        #region Prorperty
        /// <summary>
        /// Campo ID
        /// </summary>
        public string ID { get => m_ID.GetString(); set => m_ID.Value = value; }
        /// <summary>
        /// Campo Descricao
        /// </summary>
        public string Descricao { get => m_Descricao.GetString(); set => m_Descricao.Value = value; }
        #endregion
        #region Methods
        /// <summary>
        /// Métodos para incluir a busca pela chave.
        /// </summary>
        /// <param name="pKey">Objeto de Entidades de Referencia</param>
        public Boolean GetByKey(string pKey)
        {
            // The key reaches the base lookup through the ID property rather than as an argument,
            // so ID must be assigned before the parameterless GetByKey runs; ID keeps pKey
            // afterward whatever the result.
            ID = pKey;
            return GetByKey();
        }
        #endregion Methods
        #region Events
        /// <summary>
        /// Seeds the table: each entry is a new object with its own ID and Descricao, and all
        /// entries are added to one list that is saved in a single SaveLines call at the end.
        /// Adding or removing a code means adding or removing one create-assign-add group. The list
        /// order is the order the records are handed over, with DF placed between BA and CE.
        /// </summary>
        private void EntidadesRef_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            // Collects every record for the single SaveLines call at the end.
            List<EntidadesRef> entidaderef = new List<EntidadesRef>();
            // A fresh object is requested for each entry before the variable is reused; if one
            // instance were only reassigned, the list would hold that object 32 times, all with
            // the last ID and Descricao.
            EntidadesRef entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            // Code 00 is the entry for having no registration with another entity, as its
            // description says; codes 01 to 04 follow for the named bodies.
            entidadeRef.ID = "00";
            entidadeRef.Descricao = "Sem inscrição cadastral em outra entidade";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "01";
            entidadeRef.Descricao = "Banco Central";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "02";
            entidadeRef.Descricao = "Superintendência de Seguros Privados";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "03";
            entidadeRef.Descricao = "CVM - Comissão de Valores Mobiliarios";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "04";
            entidadeRef.Descricao = "ANTT - Agência Nacional de Transportes Terrestes";
            entidaderef.Add(entidadeRef);

            // From here the codes switch from digits to two-letter state abbreviations, still two
            // characters each, 27 in all.
            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "AC";
            entidadeRef.Descricao = "Acre";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "AL";
            entidadeRef.Descricao = "Alagoas";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "AM";
            entidadeRef.Descricao = "Amazonas";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "AP";
            entidadeRef.Descricao = "Amapá";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "BA";
            entidadeRef.Descricao = "Bahia";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "DF";
            entidadeRef.Descricao = "Distrito Federal";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "CE";
            entidadeRef.Descricao = "Ceará";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "ES";
            entidadeRef.Descricao = "Espírito Santo";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "GO";
            entidadeRef.Descricao = "Goiás";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "MA";
            entidadeRef.Descricao = "Maranhão";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "MT";
            entidadeRef.Descricao = "Mato Grosso";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "MS";
            entidadeRef.Descricao = "Mato Grosso do Sul";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "MG";
            entidadeRef.Descricao = "Minas Gerais";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "PA";
            entidadeRef.Descricao = "Pará";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "PB";
            entidadeRef.Descricao = "Paraiba";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "PE";
            entidadeRef.Descricao = "Pernambuco";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "PR";
            entidadeRef.Descricao = "Paraná";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "PI";
            entidadeRef.Descricao = "Piauí";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "RJ";
            entidadeRef.Descricao = "Rio de Janeiro";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "RN";
            entidadeRef.Descricao = "Rio Grande do Norte";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "RS";
            entidadeRef.Descricao = "Rio Grande do Sul";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "RR";
            entidadeRef.Descricao = "Roraima";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "RO";
            entidadeRef.Descricao = "Rondônia";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "SC";
            entidadeRef.Descricao = "Santa Catarina";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "SE";
            entidadeRef.Descricao = "Sergipe";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "SP";
            entidadeRef.Descricao = "São Paulo";
            entidaderef.Add(entidadeRef);

            entidadeRef = DBTaxOne.CreateObject<EntidadesRef>();
            entidadeRef.ID = "TO";
            entidadeRef.Descricao = "Tocantis";
            entidaderef.Add(entidadeRef);

            // Hands all 32 records to the base class in one call; no result is inspected here.
            SaveLines(entidaderef);
        }
        #endregion Events
    }
}
