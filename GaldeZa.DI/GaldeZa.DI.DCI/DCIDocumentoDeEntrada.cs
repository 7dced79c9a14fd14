/*
 * Holds one entry-document row as a set of TableAdapterField objects, each exposed through a typed
 * property, with FieldsName supplying the keys and FieldsDescription the labels shown in error
 * messages. When AnoDI, OrgaoDI or SequencialDI changes, a PropertyChanged handler rebuilds
 * NumeroDIAntiga from their text, so callers never set that value directly. The CNPJInternadorAlfa
 * setter writes both the normalized text and its numeric form, which keeps the two CNPJ fields in
 * step. Callers validate by passing field keys to ValidateFields, which throws
 * InvalideLineException on the first broken rule, and they check for duplicates against another
 * record with CheckIfIsEqual.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCI
{
    /// <summary>
    /// The base TableAdapter is built with the table name "DCIDocumentoDeEntrada", and every column
    /// below is a TableAdapterField instance held by this object. ValidateFields and CheckIfIsEqual
    /// are its public validation entry points.
    /// </summary>
    public class DCIDocumentoDeEntrada : Obberel.DI.TableAdapter, IValidableItem
    {

        /// <summary>
        /// Each field pairs its FieldsName key with its FieldsDescription label and a DbType.
        /// ValidateField later reads the limits back through Precision or Size, so changing the
        /// numbers here changes what length a value may have.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_ItemID = new TableAdapterField(FieldsName.ItemID, FieldsDescription.ItemID, DbType.Int32);
        /// <summary>
        /// The single-number form of the declaration, which is required only when DIEletronica is
        /// true; the three-part AnoDI/OrgaoDI/SequencialDI form covers the other case.
        /// </summary>
        TableAdapterField m_NumeroDI = new TableAdapterField(FieldsName.NumeroDI, FieldsDescription.NumeroDI, DbType.Int64, 10, 0);
        /// <summary>
        /// Never fed from outside: DIAntiga_PropertyChanged writes it whenever one of its three
        /// source fields changes.
        /// </summary>
        TableAdapterField m_NumeroDIAntiga = new TableAdapterField(FieldsName.NumeroDIAntiga, FieldsDescription.NumeroDIAntiga, DbType.Int64, 15, 0);
        /// <summary>
        /// AnoDI, OrgaoDI and SequencialDI together make up the older, non-electronic number, and
        /// the constructor wires all three to the same recompute handler.
        /// </summary>
        TableAdapterField m_AnoDI = new TableAdapterField(FieldsName.AnoDI, FieldsDescription.AnoDI, DbType.Int32, 2, 0);
        TableAdapterField m_OrgaoDI = new TableAdapterField(FieldsName.OrgaoDI, FieldsDescription.OrgaoDI, DbType.Int32, 7, 0);
        TableAdapterField m_SequencialDI = new TableAdapterField(FieldsName.SequencialDI, FieldsDescription.SequencialDI, DbType.Int32, 6, 0);
        TableAdapterField m_ItemAdicaoDI = new TableAdapterField(FieldsName.ItemAdicaoDI, FieldsDescription.ItemAdicaoDI, DbType.Int32, 2, 0);
        TableAdapterField m_NumeroBem = new TableAdapterField(FieldsName.NumeroBem, FieldsDescription.NumeroBem, DbType.Int32, 3, 0);
        /// <summary>
        /// These four flags hold no data to validate themselves; they decide which of the other
        /// fields ValidateField treats as required.
        /// </summary>
        TableAdapterField m_DecretoLei = new TableAdapterField(FieldsName.DecretoLei, FieldsDescription.DecretoLei, DbType.Boolean);
        TableAdapterField m_Obsolescencia = new TableAdapterField(FieldsName.Obsolescencia, FieldsDescription.Obsolescencia, DbType.Boolean);
        TableAdapterField m_DIComSuspensao = new TableAdapterField(FieldsName.DIComSuspensao, FieldsDescription.DIComSuspensao, DbType.Boolean);
        TableAdapterField m_DIEletronica = new TableAdapterField(FieldsName.DIEletronica, FieldsDescription.DIEletronica, DbType.Boolean);
        /* **************************************** */
        TableAdapterField m_ProdutoMoeda = new TableAdapterField(FieldsName.ProdutoMoeda, FieldsDescription.ProdutoMoeda, DbType.Int32, 3, 0);
        /// <summary>
        /// The decimal fields are compared after OnlyDigits in ValidateField, so the length that
        /// counts is the digit count rather than the raw text.
        /// </summary>
        TableAdapterField m_ProdutoValorUnitario = new TableAdapterField(FieldsName.ProdutoValorUnitario, FieldsDescription.ProdutoValorUnitario, DbType.Decimal, 20, 7);
        TableAdapterField m_FreteMoeda = new TableAdapterField(FieldsName.FreteMoeda, FieldsDescription.FreteMoeda, DbType.Int32, 3, 0);
        TableAdapterField m_FreteValorUnitario = new TableAdapterField(FieldsName.FreteValorUnitario, FieldsDescription.FreteValorUnitario, DbType.Decimal, 20, 7);

        TableAdapterField m_SeguroMoeda = new TableAdapterField(FieldsName.SeguroMoeda, FieldsDescription.SeguroMoeda, DbType.Int32, 3, 0);
        TableAdapterField m_SeguroValorUnitario = new TableAdapterField(FieldsName.SeguroValorUnitario, FieldsDescription.SeguroValorUnitario, DbType.Decimal, 20, 7);
        TableAdapterField m_QuantidadeComercial = new TableAdapterField(FieldsName.QuantidadeComercial, FieldsDescription.QuantidadeComercial, DbType.Decimal, 14, 5);
        /* **************************************** */
        /* Nova Versão */
        TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32, 6, 0);
        /// <summary>
        /// Serie and SubSerie are text fields, and their length checks use Size instead of
        /// Precision.
        /// </summary>
        TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 5);
        TableAdapterField m_SubSerie = new TableAdapterField(FieldsName.SubSerie, FieldsDescription.SubSerie, 5);
        TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        /// <summary>
        /// CNPJInternador (numeric) and CNPJInternadorAlfa (text) both store the same CNPJ, filled
        /// together by the CNPJInternadorAlfa setter.
        /// </summary>
        TableAdapterField m_CNPJInternador = new TableAdapterField(FieldsName.CNPJInternador, FieldsDescription.CNPJInternador, DbType.Int64, 14, 0);
        TableAdapterField m_CNPJInternadorAlfa = new TableAdapterField(FieldsName.CNPJInternadorAlfa, FieldsDescription.CNPJInternadorAlfa, 14);
        TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, DbType.Int32, 3, 0);
        TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, DbType.Int32, 4, 0);
        TableAdapterField m_ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 20, 7);
        TableAdapterField m_TipoDocumentoEntrada = new TableAdapterField(FieldsName.TipoDocumentoEntrada, FieldsDescription.TipoDocumentoEntrada, DbType.Int32);
        /// <summary>
        /// The member is m_AdicaoDI but its key is FieldsName.AdicaoDIN, and the public property is
        /// AdicaoDIN.
        /// </summary>
        TableAdapterField m_AdicaoDI = new TableAdapterField(FieldsName.AdicaoDIN, FieldsDescription.AdicaoDIN, 100);
        TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /* **************************************** */

        public DCIDocumentoDeEntrada()
            : base("DCIDocumentoDeEntrada", false)
        {
            // All three parts of the older number share one handler, so a change to any one of
            // them recomputes NumeroDIAntiga at once.
            m_AnoDI.PropertyChanged += new PropertyChangedEventHandler(DIAntiga_PropertyChanged);
            m_OrgaoDI.PropertyChanged += new PropertyChangedEventHandler(DIAntiga_PropertyChanged);
            m_SequencialDI.PropertyChanged += new PropertyChangedEventHandler(DIAntiga_PropertyChanged);
        }
        /// <summary>
        /// Runs on every PropertyChanged of the three parts, including while they are only partly
        /// filled, so NumeroDIAntiga can briefly reflect a number that is not finished yet.
        /// </summary>
        void DIAntiga_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The leading "0" keeps long.Parse from getting an empty string when all three parts
            // are blank, which then gives 0. The parts are joined as text with no padding, so if
            // they read "21", "5" and "123" the string is "0215123" and the stored value is
            // 215123.
            m_NumeroDIAntiga.Value = long.Parse("0" + m_AnoDI.GetString() + m_OrgaoDI.GetString() + m_SequencialDI.GetString());
        }

        /// <summary>
        /// Each property reads through the field's typed getter and writes to Value, so the field,
        /// not the property, owns the data and raises the change events.
        /// </summary>
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int ItemID { get { return m_ItemID.GetInt32(); } set { m_ItemID.Value = value; } }
        public long NumeroDI { get { return m_NumeroDI.GetInt64(); } set { m_NumeroDI.Value = value; } }
        /// <summary>
        /// The private setter keeps callers from assigning this directly; the value comes only from
        /// DIAntiga_PropertyChanged.
        /// </summary>
        public long NumeroDIAntiga { get { return m_NumeroDIAntiga.GetInt64(); } private set { m_NumeroDIAntiga.Value = value; } }
        public int AnoDI { get { return m_AnoDI.GetInt32(); } set { m_AnoDI.Value = value; } }
        public int OrgaoDI { get { return m_OrgaoDI.GetInt32(); } set { m_OrgaoDI.Value = value; } }
        public int SequencialDI { get { return m_SequencialDI.GetInt32(); } set { m_SequencialDI.Value = value; } }
        /// <summary>
        /// Exposes m_AdicaoDI as a string whose limit in ValidateField comes from Precision.
        /// </summary>
        public string AdicaoDIN { get { return m_AdicaoDI.GetString(); } set { m_AdicaoDI.Value = value; } }
        public int ItemAdicaoDI { get { return m_ItemAdicaoDI.GetInt32(); } set { m_ItemAdicaoDI.Value = value; } }
        public int NumeroBem { get { return m_NumeroBem.GetInt32(); } set { m_NumeroBem.Value = value; } }
        public bool DecretoLei { get { return m_DecretoLei.GetBool(); } set { m_DecretoLei.Value = value; } }
        public bool Obsolescencia { get { return m_Obsolescencia.GetBool(); } set { m_Obsolescencia.Value = value; } }
        public bool DIComSuspensao { get { return m_DIComSuspensao.GetBool(); } set { m_DIComSuspensao.Value = value; } }
        public bool DIEletronica { get { return m_DIEletronica.GetBool(); } set { m_DIEletronica.Value = value; } }
        /* **************************************** */
        public int ProdutoMoeda { get { return m_ProdutoMoeda.GetInt32(); } set { m_ProdutoMoeda.Value = value; } }
        public decimal ProdutoValorUnitario { get { return m_ProdutoValorUnitario.GetDecimal(); } set { m_ProdutoValorUnitario.Value = value; } }
        public int FreteMoeda { get { return m_FreteMoeda.GetInt32(); } set { m_FreteMoeda.Value = value; } }
        public decimal FreteValorUnitario { get { return m_FreteValorUnitario.GetDecimal(); } set { m_FreteValorUnitario.Value = value; } }
        public int SeguroMoeda { get { return m_SeguroMoeda.GetInt32(); } set { m_SeguroMoeda.Value = value; } }
        public decimal SeguroValorUnitario { get { return m_SeguroValorUnitario.GetDecimal(); } set { m_SeguroValorUnitario.Value = value; } }
        public decimal QuantidadeComercial { get { return m_QuantidadeComercial.GetDecimal(); } set { m_QuantidadeComercial.Value = value; } }
        /* **************************************** */
        /* Nova Versão */
        public int Serial { get { return m_Serial.GetInt32(); } set { m_Serial.Value = value; } }
        public string Serie { get { return m_Serie.GetString(); } set { m_Serie.Value = value; } }
        public string SubSerie { get { return m_SubSerie.GetString(); } set { m_SubSerie.Value = value; } }
        /// <summary>
        /// Nullable, and ValidateField treats a null Value as a missing date.
        /// </summary>
        public DateTime? DataEmissao { get { return m_DataEmissao.GetDateTime(); } set { m_DataEmissao.Value = value; } }

        /// <summary>
        /// A plain auto-property, not wrapped in a TableAdapterField like the rest, so no field
        /// events, validation or duplicate checks here involve it.
        /// </summary>
        public string ItemCode { get; set; }

        public long CNPJInternador { get { return m_CNPJInternador.GetInt64(); } set { m_CNPJInternador.Value = value; } }
        /// <summary>
        /// Only this text form normalizes its input; setting CNPJInternador directly leaves
        /// CNPJInternadorAlfa as it was.
        /// </summary>
        public string CNPJInternadorAlfa
        {
            get => m_CNPJInternadorAlfa.GetString();
            set
            {
                // Stores the normalized text, which is also what the CNPJInternadorAlfa check in
                // ValidateField measures against Size.
                m_CNPJInternadorAlfa.Value = Constantes.NormalizarCnpjParaArquivo(value);
                // Keeps the numeric field in step with the text by taking the digits of the raw
                // value, so later reads of CNPJInternador match what was just set.
                m_CNPJInternador.Value = value.ParaInt64SomenteNumeros();
            }
        }

        public string CNPJInternadorParaArquivo
        {
            // Passes both stored forms to Constantes.ObterCnpjParaArquivo and lets it choose the
            // text written to the output file.
            get => Constantes.ObterCnpjParaArquivo(CNPJInternadorAlfa, CNPJInternador);
        }

        public int LineNum { get { return m_LineNum.GetInt32(); } set { m_LineNum.Value = value; } }
        public int CFOP { get { return m_CFOP.GetInt32(); } set { m_CFOP.Value = value; } }
        public decimal ValorUnitario { get { return m_ValorUnitario.GetDecimal(); } set { m_ValorUnitario.Value = value; } }
        public int TipoDocumentoEntrada { get { return m_TipoDocumentoEntrada.GetInt32(); } set { m_TipoDocumentoEntrada.Value = value; } }
        public int DocEntry { get { return m_DocEntry.GetInt32(); } set { m_DocEntry.Value = value; } }

        /* **************************************** */
        public void ValidateFields(List<string> fieldsNames)
        {
            // Validates in list order and stops at the first InvalideLineException, so the order
            // of the names decides which error the caller sees. Names with no branch in
            // ValidateField, such as ID, ItemID, DocEntry or TipoDocumentoEntrada, pass silently.
            foreach (var fieldName in fieldsNames)
            {
                ValidateField(fieldName);
            }
        }

        /// <summary>
        /// A chain of string comparisons against FieldsName keys. Each matching branch checks first
        /// for a blank value and then for length, and the flags DIEletronica, DIComSuspensao,
        /// DecretoLei and Obsolescencia turn some rules on or off. A name that matches no branch is
        /// not an error.
        /// </summary>
        void ValidateField(string fieldName)
        {
            /* **************************************** */
            if (fieldName == FieldsName.NumeroDI)
            {
                // The single number is required only for electronic declarations, and otherwise it
                // is not checked at all.
                if (DIEletronica)
                {
                    // A value counts as missing when its text is empty after trimming, and as too
                    // long when that text is longer than the field's Precision.
                    if (m_NumeroDI.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.NumeroDI, "Preencha o campo " + FieldsDescription.NumeroDI + "!");
                    if (m_NumeroDI.GetString().Trim().Length > m_NumeroDI.Precision)
                        throw new InvalideLineException(FieldsName.NumeroDI, "O campo " + FieldsDescription.NumeroDI + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.AnoDI)
            {
                // The three-part number is checked only when DIEletronica is false, the opposite
                // of NumeroDI, so exactly one of the two schemes is enforced.
                if (!DIEletronica)
                {
                    if (m_AnoDI.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.AnoDI, "Preencha o campo " + FieldsDescription.AnoDI + "!");
                    // With AnoDI's precision of 2, a four-character year such as 2021 fails here
                    // while 21 passes.
                    if (m_AnoDI.GetString().Trim().Length > m_AnoDI.Precision)
                        throw new InvalideLineException(FieldsName.AnoDI, "O campo " + FieldsDescription.AnoDI + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.OrgaoDI)
            {
                // Same rule as AnoDI: required and length-checked only for non-electronic
                // declarations.
                if (!DIEletronica)
                {
                    if (m_OrgaoDI.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.OrgaoDI, "Preencha o campo " + FieldsDescription.OrgaoDI + "!");
                    if (m_OrgaoDI.GetString().Trim().Length > m_OrgaoDI.Precision)
                        throw new InvalideLineException(FieldsName.OrgaoDI, "O campo " + FieldsDescription.OrgaoDI + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.SequencialDI)
            {
                // Same rule again for the sequential part, the last piece of the older number.
                if (!DIEletronica)
                {
                    if (m_SequencialDI.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.SequencialDI, "Preencha o campo " + FieldsDescription.SequencialDI + "!");
                    if (m_SequencialDI.GetString().Trim().Length > m_SequencialDI.Precision)
                        throw new InvalideLineException(FieldsName.SequencialDI, "O campo " + FieldsDescription.SequencialDI + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.AdicaoDIN)
            {
                // Required whatever the flags, because this branch has no condition on them.
                if (m_AdicaoDI.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.AdicaoDIN, "Preencha o campo " + FieldsDescription.AdicaoDIN + "!");
                if (m_AdicaoDI.GetString().Trim().Length > m_AdicaoDI.Precision)
                    throw new InvalideLineException(FieldsName.AdicaoDIN, "O campo " + FieldsDescription.AdicaoDIN + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.ItemAdicaoDI)
            {
                // Required unconditionally; a value whose text is longer than the field's
                // Precision is rejected.
                if (m_ItemAdicaoDI.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.ItemAdicaoDI, "Preencha o campo " + FieldsDescription.ItemAdicaoDI + "!");
                if (m_ItemAdicaoDI.GetString().Trim().Length > m_ItemAdicaoDI.Precision)
                    throw new InvalideLineException(FieldsName.ItemAdicaoDI, "O campo " + FieldsDescription.ItemAdicaoDI + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.NumeroBem)
            {
                // Required unconditionally, with its length limit taken from Precision.
                if (m_NumeroBem.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NumeroBem, "Preencha o campo " + FieldsDescription.NumeroBem + "!");
                if (m_NumeroBem.GetString().Trim().Length > m_NumeroBem.Precision)
                    throw new InvalideLineException(FieldsName.NumeroBem, "O campo " + FieldsDescription.NumeroBem + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.ProdutoMoeda)
            {
                // The currency and value fields for product, freight and insurance are required
                // when DIComSuspensao is set, or when DecretoLei is set and Obsolescencia is not.
                // For example, DecretoLei true with Obsolescencia true and no suspension skips
                // this check.
                if (DIComSuspensao || (DecretoLei && !Obsolescencia))
                {
                    if (m_ProdutoMoeda.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.ProdutoMoeda, "Preencha o campo " + FieldsDescription.ProdutoMoeda + "!");
                    if (m_ProdutoMoeda.GetString().Trim().Length > m_ProdutoMoeda.Precision)
                        throw new InvalideLineException(FieldsName.ProdutoMoeda, "O campo " + FieldsDescription.ProdutoMoeda + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.ProdutoValorUnitario)
            {
                // The length is measured on the trimmed text after OnlyDigits, so what counts is
                // the digit count, not characters such as separators.
                if (DIComSuspensao || (DecretoLei && !Obsolescencia))
                {
                    if (m_ProdutoValorUnitario.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.ProdutoValorUnitario, "Preencha o campo " + FieldsDescription.ProdutoValorUnitario + "!");
                    // For a value whose text is "123,45", OnlyDigits is applied before comparing
                    // against Precision, so it is the digit count that has to stay within the
                    // limit.
                    if (m_ProdutoValorUnitario.GetString().Trim().OnlyDigits().Length > m_ProdutoValorUnitario.Precision)
                        throw new InvalideLineException(FieldsName.ProdutoValorUnitario, "O campo " + FieldsDescription.ProdutoValorUnitario + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.FreteMoeda)
            {
                // The freight currency follows the same condition as the product currency.
                if (DIComSuspensao || (DecretoLei && !Obsolescencia))
                {
                    if (m_FreteMoeda.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.FreteMoeda, "Preencha o campo " + FieldsDescription.FreteMoeda + "!");
                    if (m_FreteMoeda.GetString().Trim().Length > m_FreteMoeda.Precision)
                        throw new InvalideLineException(FieldsName.FreteMoeda, "O campo " + FieldsDescription.FreteMoeda + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.FreteValorUnitario)
            {
                // The freight unit value is required under the same condition, and its length also
                // goes through OnlyDigits.
                if (DIComSuspensao || (DecretoLei && !Obsolescencia))
                {
                    if (m_FreteValorUnitario.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.FreteValorUnitario, "Preencha o campo " + FieldsDescription.FreteValorUnitario + "!");
                    if (m_FreteValorUnitario.GetString().OnlyDigits().Trim().Length > m_FreteValorUnitario.Precision)
                        throw new InvalideLineException(FieldsName.FreteValorUnitario, "O campo " + FieldsDescription.FreteValorUnitario + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.SeguroMoeda)
            {
                // The insurance currency follows the same condition as the product and freight
                // currencies.
                if (DIComSuspensao || (DecretoLei && !Obsolescencia))
                {
                    if (m_SeguroMoeda.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.SeguroMoeda, "Preencha o campo " + FieldsDescription.SeguroMoeda + "!");
                    if (m_SeguroMoeda.GetString().Trim().Length > m_SeguroMoeda.Precision)
                        throw new InvalideLineException(FieldsName.SeguroMoeda, "O campo " + FieldsDescription.SeguroMoeda + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.SeguroValorUnitario)
            {
                // The insurance unit value follows the same condition, with its digit count
                // compared against Precision.
                if (DIComSuspensao || (DecretoLei && !Obsolescencia))
                {
                    if (m_SeguroValorUnitario.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.SeguroValorUnitario, "Preencha o campo " + FieldsDescription.SeguroValorUnitario + "!");
                    if (m_SeguroValorUnitario.GetString().Trim().OnlyDigits().Length > m_SeguroValorUnitario.Precision)
                        throw new InvalideLineException(FieldsName.SeguroValorUnitario, "O campo " + FieldsDescription.SeguroValorUnitario + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
            else if (fieldName == FieldsName.QuantidadeComercial)
            {
                // Required unconditionally, unlike the product, freight and insurance values.
                if (m_QuantidadeComercial.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.QuantidadeComercial, "Preencha o campo " + FieldsDescription.QuantidadeComercial + "!");
                // The digit count after OnlyDigits must not exceed the quantity field's Precision.
                if (m_QuantidadeComercial.GetString().Trim().OnlyDigits().Length > m_QuantidadeComercial.Precision)
                    throw new InvalideLineException(FieldsName.QuantidadeComercial, "O campo " + FieldsDescription.QuantidadeComercial + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.Serial)
            {
                // Required; it is also the first key CheckIfIsEqual compares against another
                // record.
                if (m_Serial.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Serial, "Preencha o campo " + FieldsDescription.Serial + "!");
                if (m_Serial.GetString().Trim().Length > m_Serial.Precision)
                    throw new InvalideLineException(FieldsName.Serial, "O campo " + FieldsDescription.Serial + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.Serie)
            {
                // Text field, so the limit comes from Size rather than Precision.
                if (m_Serie.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Serie, "Preencha o campo " + FieldsDescription.Serie + "!");
                if (m_Serie.GetString().Trim().Length > m_Serie.Size)
                    throw new InvalideLineException(FieldsName.Serie, "O campo " + FieldsDescription.Serie + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.SubSerie)
            {
                // Optional: a blank SubSerie passes, and only its length is checked.
                if (m_SubSerie.GetString().Trim().Length > m_SubSerie.Size)
                    throw new InvalideLineException(FieldsName.SubSerie, "O campo " + FieldsDescription.SubSerie + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.CNPJInternador)
            {
                // Three checks in order: not blank, not longer than Precision, and then ValideCNPJ
                // on the trimmed text. A too-long value is therefore reported as too long before
                // its check digits are tested.
                if (m_CNPJInternador.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CNPJInternador, "Preencha o campo " + FieldsDescription.CNPJInternador + "!");
                if (m_CNPJInternador.GetString().Trim().Length > m_CNPJInternador.Precision)
                    throw new InvalideLineException(FieldsName.CNPJInternador, "O campo " + FieldsDescription.CNPJInternador + " Ultrapassa o tamanho máximo permitido!");
                // This runs only after the value has passed the blank and length checks above.
                if (!m_CNPJInternador.GetString().Trim().ValideCNPJ())
                    throw new InvalideLineException(FieldsName.CNPJInternador, "CNPJ inválido!");
            }
            else if (fieldName == FieldsName.CNPJInternadorAlfa)
            {
                // The normalization runs before the blank check, so an input that normalizes to
                // nothing is reported as a missing value.
                string cnpj = Constantes.NormalizarCnpjParaArquivo(m_CNPJInternadorAlfa.GetString().Trim());

                if (cnpj == string.Empty)
                    throw new InvalideLineException(FieldsName.CNPJInternadorAlfa, "Preencha o campo " + FieldsDescription.CNPJInternadorAlfa + "!");

                // Compares the normalized text, not the raw input, against Size.
                if (cnpj.Length > m_CNPJInternadorAlfa.Size)
                    throw new InvalideLineException(FieldsName.CNPJInternadorAlfa, "O campo " + FieldsDescription.CNPJInternadorAlfa + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.DataEmissao)
            {
                // The date is checked only for null; no range is enforced.
                if (m_DataEmissao.Value == null)
                    throw new InvalideLineException(FieldsName.DataEmissao, "Preencha o campo " + FieldsDescription.DataEmissao);
            }
            /* **************************************** */
            else if (fieldName == FieldsName.LineNum)
            {
                // Required, with its length limited by Precision.
                if (m_LineNum.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.LineNum, "Preencha o campo " + FieldsDescription.LineNum + "!");
                if (m_LineNum.GetString().Trim().Length > m_LineNum.Precision)
                    throw new InvalideLineException(FieldsName.LineNum, "O campo " + FieldsDescription.LineNum + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.CFOP)
            {
                // Required, with its length limited by Precision.
                if (m_CFOP.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CFOP, "Preencha o campo " + FieldsDescription.CFOP + "!");
                if (m_CFOP.GetString().Trim().Length > m_CFOP.Precision)
                    throw new InvalideLineException(FieldsName.CFOP, "O campo " + FieldsDescription.CFOP + " Ultrapassa o tamanho máximo permitido!");
            }
            /* **************************************** */
            else if (fieldName == FieldsName.ValorUnitario)
            {
                // Narrower than the product, freight and insurance rule: DIComSuspensao alone does
                // not make this field required.
                if (DecretoLei && !Obsolescencia)
                {
                    if (m_ValorUnitario.GetString().Trim() == string.Empty)
                        throw new InvalideLineException(FieldsName.ValorUnitario, "Preencha o campo " + FieldsDescription.ValorUnitario + "!");
                    // Its digit count after OnlyDigits is compared against Precision, like the
                    // other decimal values.
                    if (m_ValorUnitario.GetString().Trim().OnlyDigits().Length > m_ValorUnitario.Precision)
                        throw new InvalideLineException(FieldsName.ValorUnitario, "O campo " + FieldsDescription.ValorUnitario + " Ultrapassa o tamanho máximo permitido!");
                }
            }
            /* **************************************** */
        }

        /// <summary>
        /// Compares this record with obj and throws on the first duplicate found, in this order:
        /// Serial, then NumeroDI, then NumeroDIAntiga. It returns normally when none match.
        /// </summary>
        public void CheckIfIsEqual(object obj)
        {
            // A direct cast, so an obj of another type throws InvalidCastException, and a null obj
            // fails on the first property read below.
            DCIDocumentoDeEntrada doc = (DCIDocumentoDeEntrada)obj;
            // The zero guard reads doc.Serial here but the record's own value in the next two
            // checks; since equality is also required, a zero on either side skips that key. Two
            // records that both have Serial 0 are therefore never flagged.
            if ((doc.Serial != 0 && doc.Serial == Serial))
                throw new InvalideLineException(FieldsName.Serial, "Já Existe um Documento com o mesmo " + FieldsDescription.Serial + "!");
            else if ((NumeroDI != 0 && doc.NumeroDI == NumeroDI))
                throw new InvalideLineException(FieldsName.NumeroDI, "DI já Incluída");
            else if ((NumeroDIAntiga != 0 && doc.NumeroDIAntiga == NumeroDIAntiga))
                throw new InvalideLineException(FieldsName.AnoDI, "DI já Incluída!");
        }

        /// <summary>
        /// These keys are used twice: to name each TableAdapterField and to select a branch in
        /// ValidateField. Changing one string changes both uses.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string ItemID = "ItemID";
            public static readonly string NumeroDI = "NumeroDI";
            public static readonly string NumeroDIAntiga = "NumeroDIAntiga";
            public static readonly string AnoDI = "AnoDI";
            public static readonly string OrgaoDI = "OrgaoDI";
            public static readonly string SequencialDI = "SequencialDI";
            public static readonly string AdicaoDIN = "AdicaoDIN";
            public static readonly string ItemAdicaoDI = "ItemAdicaoDI";
            public static readonly string NumeroBem = "NumeroBem";
            public static readonly string DecretoLei = "DecretoLei";
            public static readonly string Obsolescencia = "Obsolescencia";
            public static readonly string DIComSuspensao = "DIComSuspensao";
            public static readonly string DIEletronica = "DIEletronica";
            /* **************************************** */
            public static readonly string ProdutoMoeda = "ProdutoMoeda";
            public static readonly string ProdutoValorUnitario = "ProdutoValorUnitario";
            public static readonly string FreteMoeda = "FreteMoeda";
            public static readonly string FreteValorUnitario = "FreteValorUnitario";
            public static readonly string SeguroMoeda = "SeguroMoeda";
            public static readonly string SeguroValorUnitario = "SeguroValorUnitario";
            public static readonly string QuantidadeComercial = "QuantidadeComercial";
            /* **************************************** */
            /* Nova Versão */
            public static readonly string Serial = "Serial";
            public static readonly string Serie = "Serie";
            public static readonly string SubSerie = "SubSerie";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string CNPJInternador = "CNPJInternador";
            public static readonly string CNPJInternadorAlfa = "CNPJInternadorAlfa";
            public static readonly string LineNum = "LineNum";
            public static readonly string CFOP = "CFOP";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string TipoDocumentoEntrada = "TipoDocumentoEntrada";
            public static readonly string DocEntry = "DocEntry";
            /* **************************************** */
        }
        /// <summary>
        /// Labels shown inside InvalideLineException messages. CNPJInternador and
        /// CNPJInternadorAlfa share the text "CNPJ Internador", so their messages read alike.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string ItemID = "ItemID";
            public static readonly string NumeroDI = "Numero DI";
            public static readonly string NumeroDIAntiga = "Numero DI Antiga";
            public static readonly string AnoDI = "Ano";
            public static readonly string OrgaoDI = "Orgao";
            public static readonly string SequencialDI = "Sequencial";
            public static readonly string AdicaoDIN = "Adição";
            public static readonly string ItemAdicaoDI = "Item Adicao";
            public static readonly string NumeroBem = "Numero Bem";
            public static readonly string DecretoLei = "DecretoLei";
            public static readonly string Obsolescencia = "Obsolescencia";
            public static readonly string DIComSuspensao = "DIComSuspensao";
            public static readonly string DIEletronica = "DIEletronica";
            /* **************************************** */
            public static readonly string ProdutoMoeda = "ProdutoMoeda";
            public static readonly string ProdutoValorUnitario = "ProdutoValorUnitario";
            public static readonly string FreteMoeda = "FreteMoeda";
            public static readonly string FreteValorUnitario = "FreteValorUnitario";
            public static readonly string SeguroMoeda = "SeguroMoeda";
            public static readonly string SeguroValorUnitario = "SeguroValorUnitario";
            public static readonly string QuantidadeComercial = "Quantidade Comercial";
            /* **************************************** */
            /* Nova Versão */
            public static readonly string Serial = "Serial";
            public static readonly string Serie = "Serie";
            public static readonly string SubSerie = "SubSerie";
            public static readonly string DataEmissao = "Data de Emissao";
            public static readonly string CNPJInternador = "CNPJ Internador";
            public static readonly string CNPJInternadorAlfa = "CNPJ Internador";
            /// <summary>
            /// LineNum is labelled "Item" in messages, so errors on it will not show the LineNum
            /// name.
            /// </summary>
            public static readonly string LineNum = "Item";
            public static readonly string CFOP = "CFOP";
            public static readonly string ValorUnitario = "Valor Unitario";
            public static readonly string TipoDocumentoEntrada = "TipoDocumentoEntrada";
            /// <summary>
            /// DocEntry's label is "Nº", which is what a message for this field would show.
            /// </summary>
            public static readonly string DocEntry = "Nº";
            /* **************************************** */
        }
    }
}
