/*
 * Describes the ImpostoTipo lookup table and the fixed rows it is seeded with. The constructor
 * turns on initial values with ID as InicialFieldName and hooks a handler to OnBeforeLoadValues
 * that fills base.InicialValues with thirteen records. It also hooks OnBeforeAdd and
 * OnBeforeUpdate to a check that Descricao is not empty. The integer constants give code the same
 * IDs that the seed rows use.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.Impostos
{
    public class ImpostoTipo : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// These values match the IDs seeded in the handler below. A new constant gets no row
        /// unless an entry is also added there.
        /// </summary>
        public const int CodigoImpostoIcms = 1;
        public const int CodigoImpostoIpi = 2;
        public const int CodigoImpostoIcmsSt = 3;
        public const int CodigoImpostoPis = 4;
        public const int CodigoImpostoCofins = 5;
        public const int CodigoImpostoSimples = 6;
        public const int CodigoImpostoIcmsDifal = 7;
        public const int CodigoImpostosIcmsSubApuracao = 8;
        public const int CodigoImpostoFcp = 9;
        public const int CodigoImpostoIss = 10;
        public const int CodigoImpostoFUST = 50;
        public const int CodigoImpostoFUNTTEL = 51;
        public const int CodigoImpostoICMSSTRE = 60;

        public struct Definition
        {
            static public readonly string TableName = "ImpostoTipo";
        }

        public struct FieldsName
        {
            static public readonly string ID = "ID";
            static public readonly string Descricao = "Descricao";
        }

        /// <summary>
        /// Both fields pass null as their description, since this class has no FieldsDescription.
        /// The last argument of m_ID is false, where the Id fields of the history tables pass true.
        /// </summary>
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, 0, true, false);
        readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 50);

        public ImpostoTipo() : base(Definition.TableName, false)
        {
            InicialValue = true;
            InicialFieldName = FieldsName.ID;
            // Although its name says OnAfterCreate, this handler is attached to
            // OnBeforeLoadValues, so the seed list is rebuilt each time that event fires.
            OnBeforeLoadValues += new TableAdapterEventHandler(ImpostoTipo_OnAfterCreate);
            // Add and update both run the same ValidField check, so an empty Descricao stops
            // either one with an exception.
            OnBeforeAdd += ImpostoTipo_OnBeforeAdd;
            OnBeforeUpdate += ImpostoTipo_OnBeforeUpdate;
        }

        void ImpostoTipo_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        void ImpostoTipo_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        void ImpostoTipo_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            // Builds thirteen records through DBTaxOne.CreateObject. IDs 1 to 9 are written as
            // literals equal to the first nine constants, and 10, 50, 51 and 60 are taken from the
            // constants.
            var InicialValues = new List<ImpostoTipo>();
            var impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 1;
            impostoTipo.Descricao = "ICMS";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 2;
            impostoTipo.Descricao = "IPI";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 3;
            impostoTipo.Descricao = "ICMS-ST";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 4;
            impostoTipo.Descricao = "PIS";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 5;
            impostoTipo.Descricao = "COFINS";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 6;
            impostoTipo.Descricao = "SIMPLES NACIONAL";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 7;
            impostoTipo.Descricao = "ICMS - Difal";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 8;
            impostoTipo.Descricao = "ICMS - Sub-Apuração";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = 9;
            impostoTipo.Descricao = "FCP - Fundo Combate a Pobreza";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = CodigoImpostoIss;
            impostoTipo.Descricao = "ISS";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = CodigoImpostoFUST;
            impostoTipo.Descricao = "FUST";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = CodigoImpostoFUNTTEL;
            impostoTipo.Descricao = "FUNTTEL";
            InicialValues.Add(impostoTipo);

            impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = CodigoImpostoICMSSTRE;
            impostoTipo.Descricao = "ICMS ST Regime Especial";
            InicialValues.Add(impostoTipo);

            // A new list replaces whatever base.InicialValues held, so repeated events do not
            // stack duplicate rows. AddRange copies the local List<ImpostoTipo> into the base
            // list, which is typed List<TableAdapter>.
            base.InicialValues = new List<TableAdapter>();
            base.InicialValues.AddRange(InicialValues);
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { this.m_ID.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { this.m_Descricao.Value = value; }
        }

        private void ValidField()
        {
            // LogCollection is reset to an empty list before every check, which drops entries left
            // by an earlier add or update.
            LogCollection = new List<Log>();
            // IsNullOrEmpty lets whitespace through, so a Descricao of spaces passes. Null or an
            // empty string throws out of the before-add or before-update handler.
            if (string.IsNullOrEmpty(Descricao))
            {
                throw new Exception("O campo [Descrição] não pode ficar em branco");
            }
        }
    }
}
