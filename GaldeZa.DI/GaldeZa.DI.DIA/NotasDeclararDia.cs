/*
 * Maps one row of the NotasDeclararDia table, which holds an NF-e key and its document, partner
 * and date details under a D.I.A. process id, plus flags for whether the NF-e is recognised and
 * whether the taxpayer reported it. As in the sibling adapters, names and labels come from the
 * nested structs, and the properties read and write through TableAdapterField objects. Unlike
 * them, this class adds a rule: the constructor hooks OnBeforeUpdate, and the handler rejects a
 * taxpayer-reported note that lacks a partner code or an issue date.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DIA
{
    public class NotasDeclararDia : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "NotasDeclararDia";
        }
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ProcessDiaId = "ProcessDiaId";
            public static readonly string ChaveNfe = "ChaveNfe";
            public static readonly string Ordem = "Ordem";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjectType = "ObjectType";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string Reconhece = "Reconhece";
            public static readonly string Reason = "Reason";
            public static readonly string DocDate = "DocDate";
            public static readonly string InformadaPeloContribuinte = "InformadaPeloContribuinte";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string ProcessDiaId = "Nº Processo D.I.A.";
            public static readonly string ChaveNfe = "Chave Nf-e";
            public static readonly string Ordem = "Ordem";
            public static readonly string DocEntry = "Documento";
            public static readonly string ObjectType = "Tipo";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "Serie";
            public static readonly string CardCode = "Código do parceiro";
            public static readonly string CardName = "Nome do parceiro";
            public static readonly string Reconhece = "Reconhece a NF-e";
            public static readonly string Reason = "Motivo";
            public static readonly string DocDate = "Data de Emissão";
            public static readonly string InformadaPeloContribuinte = "NFe Informada Pelo Contribuinte";

        }


        /// <summary>
        /// Only Id gets the extra numeric and boolean arguments. Reconhece and
        /// InformadaPeloContribuinte are Boolean fields and DocDate is DateTime, and these are the
        /// values the OnBeforeUpdate handler reads.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_ProcessDiaId = new TableAdapterField(FieldsName.ProcessDiaId, FieldsDescription.ProcessDiaId, DbType.Int32);
        TableAdapterField m_ChaveNfe = new TableAdapterField(FieldsName.ChaveNfe, FieldsDescription.ChaveNfe, 60);
        TableAdapterField m_Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);
        TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        TableAdapterField m_ObjectType = new TableAdapterField(FieldsName.ObjectType, FieldsDescription.ObjectType, DbType.Int32);
        TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, FieldsDescription.SeriesStr, 20);
        TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 25);
        TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        TableAdapterField m_Reconhece = new TableAdapterField(FieldsName.Reconhece, FieldsDescription.Reconhece, DbType.Boolean);
        TableAdapterField m_Reason = new TableAdapterField(FieldsName.Reason, FieldsDescription.Reason, 200);
        TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        TableAdapterField m_InformadaPeloContribuinte = new TableAdapterField(FieldsName.InformadaPeloContribuinte, FieldsDescription.InformadaPeloContribuinte, DbType.Boolean);

        /// <summary>
        /// The handler is subscribed here, and the copy constructor chains to this one, so every
        /// instance carries the validation whichever constructor builds it.
        /// </summary>
        public NotasDeclararDia() : base(Definition.TableName, false)
        {
            this.OnBeforeUpdate += NotasDeclararDia_OnBeforeUpdate;
        }

        /// <summary>
        /// Returns quietly unless InformadaPeloContribuinte is true; otherwise it throws a plain
        /// Exception with a Portuguese message for the first missing value it finds. For example, a
        /// row with the flag false and an empty CardCode passes, while the same row with the flag
        /// true throws.
        /// </summary>
        private void NotasDeclararDia_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            // Rows not reported by the taxpayer are exempt, so CardCode and DocDate may stay unset
            // on them.
            if (this.InformadaPeloContribuinte == false)
                return;
            // CardCode is checked before DocDate. A row missing both reports only the partner-code
            // message, and the date is checked once a code is set. Both null and "" count as
            // missing.
            if (string.IsNullOrEmpty(this.CardCode))
                throw new Exception("Código do parceiro deve ser informado!");
            // An unset date is detected only as DateTime.MinValue. For instance, flag true,
            // CardCode "C001" and DocDate MinValue throws the date message, while any other date
            // passes.
            if (this.DocDate == DateTime.MinValue)
                throw new Exception("Data de emissão deve ser informada!");

        }

        /// <summary>
        /// Chains to this() first, so the handler is attached before CopyBy fills the values from
        /// the source row.
        /// </summary>
        public NotasDeclararDia(NotasDeclararDia pNotasDeclararDia) : this()
        {
            this.CopyBy(pNotasDeclararDia);
        }


        /// <summary>
        /// Getters convert with the field's typed Get method, and setters assign Value with no
        /// checks. The handler reads CardCode, DocDate and InformadaPeloContribuinte through these
        /// same properties.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int ProcessDiaId { get => m_ProcessDiaId.GetInt32(); set => m_ProcessDiaId.Value = value; }
        public string ChaveNfe { get => m_ChaveNfe.GetString(); set => m_ChaveNfe.Value = value; }
        public int Ordem { get => m_Ordem.GetInt32(); set => m_Ordem.Value = value; }
        public int DocEntry { get => m_DocEntry.GetInt32(); set => m_DocEntry.Value = value; }
        public int ObjectType { get => m_ObjectType.GetInt32(); set => m_ObjectType.Value = value; }
        public int Serial { get => m_Serial.GetInt32(); set => m_Serial.Value = value; }
        public string CardCode { get => m_CardCode.GetString(); set => m_CardCode.Value = value; }
        public string CardName { get => m_CardName.GetString(); set => m_CardName.Value = value; }
        public bool Reconhece { get => m_Reconhece.GetBoolean(); set => m_Reconhece.Value = value; }
        public string Reason { get => m_Reason.GetString(); set => m_Reason.Value = value; }
        public string SeriesStr { get => m_SeriesStr.GetString(); set => m_SeriesStr.Value = value; }
        /// <summary>
        /// The handler compares this getter's result with DateTime.MinValue, so a date must be set
        /// to some other value for a taxpayer-reported row to pass.
        /// </summary>
        public DateTime DocDate { get => m_DocDate.GetDateTime(); set => m_DocDate.Value = value; }
        public bool InformadaPeloContribuinte { get => m_InformadaPeloContribuinte.GetBoolean(); set => m_InformadaPeloContribuinte.Value = value; }
    }
}
