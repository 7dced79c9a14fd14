/*
 * Defines the LcdprSequenceModel table of model codes and names, keyed by the string ModelID. The
 * constructor turns on seeding with ModelID as the seeding field and, before values load, appends
 * a fixed list of code and name pairs to InicialValues. Every add is checked for a non-empty
 * ModelID that is not already stored, and GetByKey(string) looks a model up by code. Unlike the
 * other seeded tables here, it does not hook OnAfterCreate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Obberel.DI;
using Obberel.DI.Core;
using System.Windows.Forms;

namespace GaldeZa.DI.Lcdpr
{
    public class LcdprSequenceModel : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ModelID = "ModelID";
            public static readonly string ModelName = "ModelName";


        }

        /// <summary>
        /// ModelID is stored as text, so the codes below are written as strings and callers pass
        /// them the same way.
        /// </summary>
        readonly TableAdapterField m_ModelID = new TableAdapterField(FieldsName.ModelID, null, DbType.String, 10, null, true, false);
        readonly TableAdapterField m_ModelName = new TableAdapterField(FieldsName.ModelName, null, 100);

        public LcdprSequenceModel()
            : base("LcdprSequenceModel", false)
        {
            OnBeforeAdd += LcdprSequenceModel_OnBeforeAdd;
            InicialValue = true;
            // Points the base seeding logic at ModelID; of the three seeded tables in this
            // document, only this one sets InicialFieldName.
            InicialFieldName = FieldsName.ModelID;
            OnBeforeLoadValues += LcdprSequenceModel_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds every seed row with DBTaxOne.CreateObject rather than new, reusing the single
        /// base_ variable: each assignment creates a fresh object before it is filled and added, so
        /// no two entries share an instance.
        /// </summary>
        private void LcdprSequenceModel_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Rows collect here first and reach InicialValues in one AddRange at the end, so the
            // seed order is the order written below.
            List<TableAdapter> tabelaConteudo = new List<TableAdapter>();

            // ModelID is the code and ModelName the label, and the two do not track each other:
            // code "9" is "Modelo 10" and code "11" is "Modelo 13", so look models up by code,
            // never by the number in the name.
            var base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "0";
            base_.ModelName = ("Impresso por SAP Business One");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "1";
            base_.ModelName = ("Modelo 1");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "2";
            // "Modelo 1-A " and "Modelo 2-A " keep their trailing space as written, so a
            // comparison against the name without it will not match.
            base_.ModelName = ("Modelo 1-A ");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "3";
            base_.ModelName = ("Modelo 2");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "4";
            base_.ModelName = ("Modelo 2-A ");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "5";
            base_.ModelName = ("Modelo 4");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "6";
            base_.ModelName = ("Modelo 6");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "7";
            base_.ModelName = ("Modelo 7");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "8";
            base_.ModelName = ("Modelo 8");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "9";
            base_.ModelName = ("Modelo 10");
            tabelaConteudo.Add(base_);


            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "10";
            base_.ModelName = ("Modelo 11");
            tabelaConteudo.Add(base_);


            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "11";
            base_.ModelName = ("Modelo 13");
            tabelaConteudo.Add(base_);





            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "12";
            base_.ModelName = ("Modelo 14");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "13";
            base_.ModelName = ("Modelo 15");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "14";
            base_.ModelName = ("Modelo 16");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "15";
            base_.ModelName = ("Modelo 17");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "16";
            base_.ModelName = ("Modelo 18");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "17";
            base_.ModelName = ("Modelo 20");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "18";
            base_.ModelName = ("Modelo 21");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "19";
            base_.ModelName = ("Modelo 22");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "20";
            base_.ModelName = ("Modelo 25");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "21";
            base_.ModelName = ("Serviço de Nota Fiscal");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "22";
            base_.ModelName = ("NFFS");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "23";
            base_.ModelName = ("RPA");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "24";
            base_.ModelName = ("CF");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "25";
            base_.ModelName = ("NFSS");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "26";
            base_.ModelName = ("R");
            tabelaConteudo.Add(base_);

            // Code "27" is not used; the sequence goes from "26" straight to "28".
            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "28";
            base_.ModelName = ("FAT");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "29";
            base_.ModelName = ("Modelo 1F");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "30";
            base_.ModelName = ("Modelo 1AF");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "31";
            base_.ModelName = ("Modelo 4F");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "32";
            base_.ModelName = ("Modelo 7F");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "33";
            base_.ModelName = ("Modelo 9");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "34";
            base_.ModelName = ("Modelo 21F");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "35";
            base_.ModelName = ("Modelo 22F");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "36";
            base_.ModelName = ("Modelo 24");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "37";
            base_.ModelName = ("Outros");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "38";
            base_.ModelName = ("Nada");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "39";
            base_.ModelName = ("NFe");
            tabelaConteudo.Add(base_);

            // Codes "40" to "43" are not used; the last three entries jump to "44", "45" and "46".
            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "44";
            base_.ModelName = ("Modelo CT-e");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "45";
            base_.ModelName = ("Modelo 57");
            tabelaConteudo.Add(base_);

            base_ = DBTaxOne.CreateObject<LcdprSequenceModel>();
            base_.ModelID = "46";
            base_.ModelName = ("NFS-e");
            tabelaConteudo.Add(base_);

            // Appends instead of assigning a new list as the other seeded tables do, so anything
            // InicialValues already held stays ahead of these rows.
            InicialValues.AddRange(tabelaConteudo);
        }

        /// <summary>
        /// Runs before each add on the record being added; a null or empty ModelID is rejected
        /// first, so the lookup below never runs without a code.
        /// </summary>
        private void LcdprSequenceModel_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            if (string.IsNullOrEmpty(ModelID))
                throw new Exception("O ID não pode ser nulo");

            // The lookup uses a separate instance because GetByKey(string) assigns ModelID on the
            // object it is called on, so whatever the base GetByKey does to its instance stays off
            // the record about to be added. A found row means a duplicate code, and the add aborts
            // with an exception.
            if (DBTaxOne.CreateObject<LcdprSequenceModel>().GetByKey(ModelID))
                throw new Exception("O código do modelo deve ser único");

        }

        public string ModelID
        {
            get { return m_ModelID.GetString(); }
            set { m_ModelID.Value = value; }

        }

        public string ModelName
        {
            get { return m_ModelName.GetString(); }
            set { m_ModelName.Value = value; }

        }

        /// <summary>
        /// Sets ModelID on this instance and returns the base GetByKey result for it; the earlier
        /// ModelID is overwritten even when no row matches. With the seed rows, GetByKey("9") finds
        /// the row labelled "Modelo 10".
        /// </summary>
        public bool GetByKey(string pModelID)
        {
            ModelID = pModelID;
            return GetByKey();
        }
    }
}
