/*
 * Maps a table row that links an entity, item, CST code and CFOP to a nature code and description,
 * municipality data, an account and an NCM. Each private field binds the column named in
 * FieldsName under a label from FieldsDescription, and the public properties read and write
 * through those fields. New objects start in the New state, which makes Validar check the table
 * for a duplicate key before checking the required CST and nature codes. Valido is a softer check
 * that also accepts an account in place of the nature code.
 */
using Conexao;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.SpedPisCofins.NaturezaDaReceita
{
    public class RelcaoCstCodNatureza : TableAdapter
    {
        /// <summary>
        /// Six two-digit CST codes, "04" to "09", exposed as a shared static list.
        /// </summary>
        public static readonly List<string> Csts = new List<string> { "04", "05", "06", "07", "08", "09" };
        public static readonly int CSTPIS = -8;

        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 60);
        /// <summary>
        /// EntidadeId, CstCod, ItemCode and Cfop together form the key that RegistroDuplicado
        /// checks.
        /// </summary>
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        readonly TableAdapterField m_CstCod = new TableAdapterField(FieldsName.CstCod, FieldsDescription.CstCod, 20);
        readonly TableAdapterField m_CstDesc = new TableAdapterField(FieldsName.CstDesc, FieldsDescription.CstDesc, 200);
        readonly TableAdapterField m_CodigoNatureza = new TableAdapterField(FieldsName.CodigoNatureza, FieldsDescription.CodigoNatureza, 20);
        readonly TableAdapterField m_DescrNatureza = new TableAdapterField(FieldsName.DescrNatureza, FieldsDescription.DescrNatureza, 800);
        readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 20);
        readonly TableAdapterField m_CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 20);
        readonly TableAdapterField m_CodigoIbgeMunicipio = new TableAdapterField(FieldsName.CodigoIbgeMunicipio, FieldsDescription.CodigoIbgeMunicipio, 20);
        readonly TableAdapterField m_NomeMunicipio = new TableAdapterField(FieldsName.NomeMunicipio, FieldsDescription.NomeMunicipio, 100);
        readonly TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 20);
        readonly TableAdapterField m_DescNaturezaComplementar = new TableAdapterField(FieldsName.DescNaturezaComplementar, FieldsDescription.DescNaturezaComplementar, 200);
        readonly TableAdapterField m_NCM = new TableAdapterField(FieldsName.NCM, FieldsDescription.NCM, 10);

        /// <summary>
        /// Setting StateRecord to New marks a freshly built object as unsaved, so Validar runs the
        /// duplicate query. Code that loads a saved row must leave it in the Existing state, or the
        /// row would match itself and be reported as a duplicate.
        /// </summary>
        public RelcaoCstCodNatureza()
            : base(Definition.TableName, false)
        {
            StateRecord = Obberel.DI.eState.New;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, each throwing a plain Exception with
        /// a Portuguese message. Because the duplicate check runs first, a duplicate with an empty
        /// CstCod reports the duplicate rather than the missing CST. Unlike in Valido, a
        /// ContaContabil cannot stand in for CodigoNatureza here.
        /// </summary>
        public void Validar()
        {
            if (RegistroDuplicado())
                throw new System.Exception($"Já existe registro com o item {ItemCode} e o codigo CST {CstCod} para esta entidade!");

            if (string.IsNullOrEmpty(CstCod))
                throw new Exception("Informe o código CST");

            if (string.IsNullOrEmpty(CodigoNatureza))
                throw new Exception("Informe o código da natureza!");
        }

        /// <summary>
        /// Matches on entity, CST, item and CFOP together. The same item and CST under a different
        /// Cfop is therefore not a duplicate, even though the message in Validar names only the
        /// item and CST. Rows in the Existing state return false without any query.
        /// </summary>
        private bool RegistroDuplicado()
        {
            if (StateRecord == Obberel.DI.eState.Existing)
                return false;
            else
                return DBTaxOne.GetAll<RelcaoCstCodNatureza>(
                    new KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId),
                    new KeyValuePair<string, object>(FieldsName.CstCod, CstCod),
                    new KeyValuePair<string, object>(FieldsName.ItemCode, ItemCode),
                    new KeyValuePair<string, object>(FieldsName.Cfop, Cfop)).Any();
        }

        /// <summary>
        /// True when CstCod is set and either CodigoNatureza or ContaContabil is set. For example,
        /// CstCod "06" with an empty CodigoNatureza and ContaContabil "1.1.01" gives true here, yet
        /// Validar would throw "Informe o código da natureza!". An empty CstCod always gives false.
        /// </summary>
        public bool Valido()
        {
            return (!string.IsNullOrEmpty(CstCod) && !string.IsNullOrEmpty(CodigoNatureza)) ||
                   (!string.IsNullOrEmpty(CstCod) && !string.IsNullOrEmpty(ContaContabil));
        }

        /// <summary>
        /// TableName is passed to the base constructor, so changing it points every instance at a
        /// different table.
        /// </summary>
        public struct Definition
        {
            public static string TableName = "RelcaoCstCodNatureza";
        }

        /// <summary>
        /// These names serve both as column bindings for the fields and as filter keys in
        /// RegistroDuplicado, so a rename must match the database column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string CstCod = "CstCod";
            public static readonly string CstDesc = "CstDesc";
            public static readonly string CodigoNatureza = "CodigoNatureza";
            public static readonly string DescrNatureza = "DescrNatureza";
            public static readonly string Cfop = "Cfop";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string CodigoIbgeMunicipio = "CodigoIbgeMunicipio";
            public static readonly string NomeMunicipio = "NomeMunicipio";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string DescNaturezaComplementar = "DescNaturezaComplementar";
            public static readonly string NCM = "NCM";
        }

        /// <summary>
        /// Labels given to each field alongside its column name; RegistroDuplicado filters by
        /// FieldsName, never by these.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string ItemCode = "Cód. Item";
            public static readonly string ItemName = "Nome do Item";
            public static readonly string CstCod = "Cód. CST";
            public static readonly string CstDesc = "Desc. CST";
            public static readonly string CodigoNatureza = "Cód. Natureza";
            public static readonly string DescrNatureza = "Desc. Natureza";
            public static readonly string Cfop = "CFOP";
            public static readonly string CodigoMunicipio = "Código do Município";
            public static readonly string CodigoIbgeMunicipio = "Código IBGE do Município";
            public static readonly string NomeMunicipio = "Nome do Município";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string DescNaturezaComplementar = "Desc. Natureza Complementar";
            public static readonly string NCM = "NCM";
        }

        /// <summary>
        /// Each property goes straight to its bound field. Getters convert with GetInt32 or
        /// GetString, and setters store the raw value, so the object keeps no other copy of the
        /// data.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public string ItemCode { get { return m_ItemCode.GetString(); } set { m_ItemCode.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string ItemName { get { return m_ItemName.GetString(); } set { m_ItemName.Value = value; } }
        public string CstCod { get { return m_CstCod.GetString(); } set { m_CstCod.Value = value; } }
        public string CstDesc { get { return m_CstDesc.GetString(); } set { m_CstDesc.Value = value; } }
        public string CodigoNatureza { get { return m_CodigoNatureza.GetString(); } set { m_CodigoNatureza.Value = value; } }
        public string DescrNatureza { get { return m_DescrNatureza.GetString(); } set { m_DescrNatureza.Value = value; } }
        public string Cfop { get { return m_Cfop.GetString(); } set { m_Cfop.Value = value; } }
        public string CodigoMunicipio { get { return m_CodigoMunicipio.GetString(); } set { m_CodigoMunicipio.Value = value; } }
        public string CodigoIbgeMunicipio { get { return m_CodigoIbgeMunicipio.GetString(); } set { m_CodigoIbgeMunicipio.Value = value; } }
        public string NomeMunicipio { get { return m_NomeMunicipio.GetString(); } set { m_NomeMunicipio.Value = value; } }
        public string ContaContabil { get { return m_ContaContabil.GetString(); } set { m_ContaContabil.Value = value; } }
        public string DescNaturezaComplementar { get { return m_DescNaturezaComplementar.GetString(); } set { m_DescNaturezaComplementar.Value = value; } }
        public string NCM { get { return m_NCM.GetString(); } set { m_NCM.Value = value; } }
    }
}
