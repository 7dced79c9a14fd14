/*
 * Maps one inventory line of the table named by Definition.TableName to typed properties covering
 * stock location, owner, business partner and address, item, quantity and cost, and the ICMS, PIS,
 * Cofins and IPI tax figures. Each private TableAdapterField is built from a FieldsName column
 * name, a FieldsDescription label (or null) and a type or size, and each public property reads its
 * field through GetInt32, GetString or GetDecimal and writes its Value. The constructors hand the
 * table name to the base TableAdapter, and the copy constructor then calls CopyBy.
 * ObterColunasParaExcel reuses the same two name structs to build a column-to-header map for 51 of
 * the 58 columns.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.SpedFiscal
{
    public class InventarioFiscalItem : TableAdapter
    {
        #region CONSTANTS

        /// <summary>
        /// A decimal with precision 18 and scale 2 holds at most 16 digits before the point and 2
        /// after, for example 1234567.89; these values match the 18 and 2 literals passed to most
        /// decimal fields below.
        /// </summary>
        private const Int32 iDecimalPrecion = 18;
        /// <summary>
        /// A scale of 2 means a value like 10.257 can only be held as a two-place amount.
        /// </summary>
        private const Int32 iDecimalScale = 2;

        #endregion CONSTANTS

        #region PRIVATE VARIABLES

        /// <summary>
        /// This is the only field declared with the primary-key and auto-increment flags marked by
        /// the inline comments; every other field uses a shorter constructor overload. Its Int32
        /// type is what lets the Id property read it with GetInt32.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true /*Pk*/, true /*AutoIncremento*/);
        /// <summary>
        /// This field ties the item to its parent InventarioFiscal record, and it is typed Int32 so
        /// it pairs with the Id column of that table.
        /// </summary>
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, DbType.Int32);
        /// <summary>
        /// For text fields no DbType is given, and the integer in the third position is the size
        /// the field is declared with, here 100.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        /// <summary>
        /// This field is declared as Int32, so the Usuario property exposes a number, not a user
        /// name string, whatever its summary says.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Deposito = new TableAdapterField(FieldsName.Deposito, FieldsDescription.Deposito, 50);
        private TableAdapterField m_DescDeposito = new TableAdapterField(FieldsName.DescDeposito, FieldsDescription.DescDeposito, 200);
        /// <summary>
        /// The declared size of 2 fits two-character codes such as the "01" given in the property's
        /// summary.
        /// </summary>
        private TableAdapterField m_CodPropriedade = new TableAdapterField(FieldsName.CodPropriedade, FieldsDescription.CodPropriedade, 2);
        private TableAdapterField m_Propriedade = new TableAdapterField(FieldsName.Propriedade, FieldsDescription.Propriedade, 50);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, FieldsDescription.BPCode, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        /// <summary>
        /// CNPJ and IE are declared with size 200, while CPF just below gets 20.
        /// </summary>
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 200);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
        /// <summary>
        /// SUFRAMA and the address fields from PkAddres to CodIBGE pass null as their description,
        /// although FieldsDescription defines a label for each. ObterColunasParaExcel reads
        /// FieldsDescription directly, so its headers for these columns are still filled.
        /// </summary>
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, null, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        /// <summary>
        /// At 400 this is the widest of the address fields; the others in the group are 50 or 60
        /// wide, except Complemento at 200.
        /// </summary>
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, null, 400);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 50);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, null, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, null, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 50);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, null, 50);
        /// <summary>
        /// The item code is text of size 100, not a number, so codes with letters or leading zeros
        /// keep their form.
        /// </summary>
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 100);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        private TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, FieldsDescription.Ncm, 50);
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 50);
        /// <summary>
        /// The quantity is the only decimal field given a scale of 4, so fractional stock such as
        /// 12.3456 units keeps four places while money columns keep two.
        /// </summary>
        private TableAdapterField m_Qtd = new TableAdapterField(FieldsName.Qtd, FieldsDescription.Qtd, DbType.Decimal, 18, 4);
        /// <summary>
        /// Custo is declared with a DbType but without the precision and scale arguments that the
        /// other decimal fields pass, so it takes whatever that overload sets.
        /// </summary>
        private TableAdapterField m_Custo = new TableAdapterField(FieldsName.Custo, FieldsDescription.Custo, DbType.Decimal);
        /// <summary>
        /// The total is stored as its own column and nothing in this class computes it from Qtd and
        /// Custo. A caller following the rule in the property's summary would store 2.5 × 4.10 =
        /// 10.25, which fits the scale of 2.
        /// </summary>
        private TableAdapterField m_VlTotal = new TableAdapterField(FieldsName.VlTotal, FieldsDescription.VlTotal, DbType.Decimal, 18, 2);
        private TableAdapterField m_CodigoImposto = new TableAdapterField(FieldsName.CodigoImposto, FieldsDescription.CodigoImposto, 50);
        /// <summary>
        /// The CST fields for ICMS, PIS, Cofins and IPI are each declared as text of size 6.
        /// </summary>
        private TableAdapterField m_CstIcms = new TableAdapterField(FieldsName.CstIcms, FieldsDescription.CstIcms, 6);
        /// <summary>
        /// The tax base and tax amount fields for each tax all use precision 18 and scale 2, the
        /// same as VlTotal.
        /// </summary>
        private TableAdapterField m_BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 18, 2);
        private TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 18, 2);
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 6);
        private TableAdapterField m_BasePis = new TableAdapterField(FieldsName.BasePis, FieldsDescription.BasePis, DbType.Decimal, 18, 2);
        private TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal, 18, 2);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 6);
        private TableAdapterField m_BaseCofins = new TableAdapterField(FieldsName.BaseCofins, FieldsDescription.BaseCofins, DbType.Decimal, 18, 2);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal, 18, 2);
        private TableAdapterField m_CstIpi = new TableAdapterField(FieldsName.CstIpi, FieldsDescription.CstIpi, 6);
        private TableAdapterField m_BaseIpi = new TableAdapterField(FieldsName.BaseIpi, FieldsDescription.BaseIpi, DbType.Decimal, 18, 2);
        private TableAdapterField m_ValorIpi = new TableAdapterField(FieldsName.ValorIpi, FieldsDescription.ValorIpi, DbType.Decimal, 18, 2);
        /// <summary>
        /// The four rate fields and AliquotaIcmsST use scale 2, so a rate such as 17.50 fits, while
        /// a rate with a third decimal place goes beyond the declared scale.
        /// </summary>
        private TableAdapterField m_AliquotaIcms = new TableAdapterField(FieldsName.AliquotaIcms, FieldsDescription.AliquotaIcms, DbType.Decimal, 18, 2);
        private TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal, 18, 2);
        private TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal, 18, 2);
        private TableAdapterField m_AliquotaIpi = new TableAdapterField(FieldsName.AliquotaIpi, FieldsDescription.AliquotaIpi, DbType.Decimal, 18, 2);
        /// <summary>
        /// The exempt and other ICMS bases sit beside the taxed BaseIcms as separate columns, each
        /// with scale 2.
        /// </summary>
        private TableAdapterField m_BaseIcmsIsentas = new TableAdapterField(FieldsName.BaseIcmsIsentas, FieldsDescription.BaseIcmsIsentas, DbType.Decimal, 18, 2);
        private TableAdapterField m_BaseIcmsOutras = new TableAdapterField(FieldsName.BaseIcmsOutras, FieldsDescription.BaseIcmsOutras, DbType.Decimal, 18, 2);
        /// <summary>
        /// The ICMS substitution value and base are declared just like the ordinary ICMS pair.
        /// </summary>
        private TableAdapterField m_ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 18, 2);
        private TableAdapterField m_BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 18, 2);
        /// <summary>
        /// The field name ends in capital ST while its column name and property use AliquotaIcmsSt,
        /// so a search for one spelling will not find the other.
        /// </summary>
        private TableAdapterField m_AliquotaIcmsST = new TableAdapterField(FieldsName.AliquotaIcmsSt, FieldsDescription.AliquotaIcmsSt, DbType.Decimal, 18, 2);
        /// <summary>
        /// The accounting account is text of size 30.
        /// </summary>
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        /// <summary>
        /// At 1000 this is the widest field in the class.
        /// </summary>
        private TableAdapterField m_GrupoItens = new TableAdapterField(FieldsName.GrupoItens, FieldsDescription.GrupoItens, 1000);
        /// <summary>
        /// The participant text is declared with size 60.
        /// </summary>
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, FieldsDescription.Participante, 60);

        /// <summary>
        /// The item type is stored as text of size 10, not as a numeric code.
        /// </summary>
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, FieldsDescription.TipoItem, 10);

        /// <summary>
        /// The product source is text of size 3.
        /// </summary>
        private TableAdapterField m_FonteProduto = new TableAdapterField(FieldsName.FonteProduto, FieldsDescription.FonteProduto, 3);
        #endregion PRIVATE VARIABLES

        #region TABLEADAPTER

        /// <summary>
        /// Passes the table name from Definition to the base TableAdapter together with a false
        /// flag. Every field initializer above has already run by the time this body executes, so
        /// each column is set up before any property is used.
        /// </summary>
        public InventarioFiscalItem()
          : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Construtor de cópia.
        /// </summary>
        /// <param name="pInventarioFiscalItem">Objeto a ser copiado.</param>
        public InventarioFiscalItem(InventarioFiscalItem pInventarioFiscalItem)
          : this()
        {
            // The chained this() call runs first, so the table name and all 58 fields of the new
            // instance exist before CopyBy reads from the source object.
            this.CopyBy(pInventarioFiscalItem);
        }

        #endregion TABLEADAPTER

        #region PROPERTIES

        //
        // Simple Properties.
        //

        /// <summary>
        /// AutoIncremento
        /// </summary>
        public int Id
        {
            // The getter converts the stored Value with GetInt32. It never computes a key, so a
            // new unsaved item reports whatever that conversion gives for an unset field.
            get { return this.m_Id.GetInt32(); }
            // The setter writes the raw int into Value; nothing here checks it against existing
            // rows.
            set { this.m_Id.Value = value; }
        }
        /// <summary>
        /// Chave estrangeira para a tabela de InventarioFiscal.
        /// </summary>
        public int InventarioFiscalId
        {
            // This value is only what was last set or loaded; the class does not check that a
            // matching InventarioFiscal row exists.
            get { return this.m_InventarioFiscalId.GetInt32(); }
            set { this.m_InventarioFiscalId.Value = value; }
        }
        /// <summary>
        /// Nome do Computador que criou o processo de importação.
        /// </summary>
        public string Computador
        {
            // Like every string property here, the getter goes through GetString and the setter
            // stores the value unchanged, with no trimming and no check against the declared size
            // of 100.
            get { return this.m_Computador.GetString(); }
            set { this.m_Computador.Value = value; }
        }
        /// <summary>
        /// Nome do Usuário que criou o processo de importação.
        /// </summary>
        public int Usuario
        {
            // Reads an integer even though the summary speaks of a name, because m_Usuario is
            // declared Int32.
            get { return this.m_Usuario.GetInt32(); }
            set { this.m_Usuario.Value = value; }
        }
        /// <summary>
        /// Codigo do deposito do documento.
        /// </summary>
        public string Deposito
        {
            // The setter accepts any string; the declared size of 50 is not enforced in this
            // class.
            get { return this.m_Deposito.GetString(); }
            set { this.m_Deposito.Value = value; }
        }
        /// <summary>
        /// Descrição do deposito do documento.
        /// </summary>
        public string DescDeposito
        {
            // Holds the depot name beside the Deposito code. It is one of the seven columns left
            // out of the Excel map.
            get { return this.m_DescDeposito.GetString(); }
            set { this.m_DescDeposito.Value = value; }
        }

        /// <summary>
        /// Codigo da propriedade do estoque.
        /// Exemplo: 01 = Terceiros.
        /// </summary>
        public string CodPropriedade
        {
            // No validation takes place here, so codes longer than the declared 2 characters reach
            // the field unchanged.
            get { return this.m_CodPropriedade.GetString(); }
            set { this.m_CodPropriedade.Value = value; }
        }

        /// <summary>
        /// Filtro do estoque de posse de terceiros com a descrição do fornecedor.
        /// </summary>
        public string Propriedade
        {
            // Stored separately from CodPropriedade, so keeping the code and its text consistent
            // is up to the caller.
            get { return this.m_Propriedade.GetString(); }
            set { this.m_Propriedade.Value = value; }
        }
        /// <summary>
        /// Cardcode do parceiro de negócios.
        /// </summary>
        public string BPCode
        {
            // BPCode is included in the Excel map, while CardName just below is not.
            get { return this.m_BPCode.GetString(); }
            set { this.m_BPCode.Value = value; }
        }
        /// <summary>
        /// Nome de razão social do parceiro de neócios.
        /// </summary>
        public string CardName
        {
            // CardName is one of the seven columns that ObterColunasParaExcel leaves out.
            get { return this.m_CardName.GetString(); }
            set { this.m_CardName.Value = value; }
        }
        /// <summary>
        /// Número do CNPJ do parceiro de negócios.
        /// </summary>
        public string CNPJ
        {
            // Stored as a string, so punctuation and leading zeros in the number are kept as
            // given.
            get { return this.m_CNPJ.GetString(); }
            set { this.m_CNPJ.Value = value; }
        }
        /// <summary>
        /// Número do CPF.
        /// </summary>
        public string CPF
        {
            // Stored as text of size 20, separate from CNPJ; the class does not require either one
            // to be set.
            get { return this.m_CPF.GetString(); }
            set { this.m_CPF.Value = value; }
        }
        /// <summary>
        /// Código da SUFRAMA.
        /// </summary>
        public string SUFRAMA
        {
            // The field behind this property was given a null description, although the Excel map
            // still uses FieldsDescription.SUFRAMA.
            get { return this.m_SUFRAMA.GetString(); }
            set { this.m_SUFRAMA.Value = value; }
        }
        /// <summary>
        /// Número da inscrição estadual.
        /// </summary>
        public string IE
        {
            // Stored as text of size 200, the same size as CNPJ.
            get { return this.m_IE.GetString(); }
            set { this.m_IE.Value = value; }
        }
        /// <summary>
        /// Estado/Federação do parceiro de negócios.
        /// </summary>
        public string UF
        {
            // The field is sized 2, matching two-letter state codes.
            get { return this.m_UF.GetString(); }
            set { this.m_UF.Value = value; }
        }
        /// <summary>
        /// Código do endereço.
        /// </summary>
        public string PkAddres
        {
            // The largest address field at 400, and also built with a null description.
            get { return this.m_PkAddres.GetString(); }
            set { this.m_PkAddres.Value = value; }
        }
        /// <summary>
        /// Municipio do endereço.
        /// </summary>
        public string Municipio
        {
            // The field has a null description, as do the other address fields.
            get { return this.m_Municipio.GetString(); }
            set { this.m_Municipio.Value = value; }
        }
        /// <summary>
        /// Nome da via pública.
        /// </summary>
        public string Endereco
        {
            // The street field allows 60, the same as Municipio and Bairro.
            get { return this.m_Endereco.GetString(); }
            set { this.m_Endereco.Value = value; }
        }
        /// <summary>
        /// Número do endereço.
        /// </summary>
        public string Numero
        {
            // The number is text, so values with letters or no number at all can be stored.
            get { return this.m_Numero.GetString(); }
            set { this.m_Numero.Value = value; }
        }
        /// <summary>
        /// Descrição do complemento se houver.
        /// </summary>
        public string Complemento
        {
            // Its size of 200 is the largest address size after PkAddres.
            get { return this.m_Complemento.GetString(); }
            set { this.m_Complemento.Value = value; }
        }
        /// <summary>
        /// Bairro do Endereço.
        /// </summary>
        public string Bairro
        {
            // Sized 60, the same as Endereco.
            get { return this.m_Bairro.GetString(); }
            set { this.m_Bairro.Value = value; }
        }
        /// <summary>
        /// CEP do endereço do fornecedor.
        /// </summary>
        public string Cep
        {
            // Stored as text of size 50, so any formatting of the code is kept.
            get { return this.m_Cep.GetString(); }
            set { this.m_Cep.Value = value; }
        }
        /// <summary>
        /// Páis do endereço.
        /// </summary>
        public string Pais
        {
            // Country text of size 50, built with a null description.
            get { return this.m_Pais.GetString(); }
            set { this.m_Pais.Value = value; }
        }
        /// <summary>
        /// Código IBGE do município.
        /// </summary>
        public string CodIBGE
        {
            // The code is kept as text of size 50 rather than as an integer.
            get { return this.m_CodIBGE.GetString(); }
            set { this.m_CodIBGE.Value = value; }
        }
        /// <summary>
        /// Código do item.
        /// </summary>
        public string Item
        {
            // This getter leaves out "this." where the other getters include it; the two forms
            // resolve to the same field.
            get { return m_Item.GetString(); }
            set { this.m_Item.Value = value; }
        }
        /// <summary>
        /// Descrição do item.
        /// </summary>
        public string Descricao
        {
            // Descricao is one of the seven columns absent from the Excel map.
            get { return this.m_Descricao.GetString(); }
            set { this.m_Descricao.Value = value; }
        }
        /// <summary>
        /// NCM Classificação fiscal do item.
        /// </summary>
        public string Ncm
        {
            // The classification code is text, so any leading zeros are kept.
            get { return this.m_Ncm.GetString(); }
            set { this.m_Ncm.Value = value; }
        }
        /// <summary>
        /// Unidades de medida do item.
        /// </summary>
        public string Unidade
        {
            // The unit is free text of size 50.
            get { return this.m_Unidade.GetString(); }
            set { this.m_Unidade.Value = value; }
        }
        /// <summary>
        /// Quantidade em stoque do item.
        /// </summary>
        public decimal Qtd
        {
            // Reads through GetDecimal. The field's scale of 4 is larger than the scale of 2 used
            // by the money columns.
            get { return this.m_Qtd.GetDecimal(); }
            set { this.m_Qtd.Value = value; }
        }
        /// <summary>
        /// Custo médio do estoque do item.
        /// </summary>
        public decimal Custo
        {
            // GetDecimal reads this field, which was declared without the explicit 18 and 2 that
            // most other decimal fields get.
            get { return this.m_Custo.GetDecimal(); }
            set { this.m_Custo.Value = value; }
        }
        /// <summary>
        /// Valor total do investimento do item calculo QTd * Custo = VlTotal.
        /// </summary>
        public decimal VlTotal
        {
            // Returns only the stored value; changing Qtd or Custo later does not update it.
            get { return this.m_VlTotal.GetDecimal(); }
            set { this.m_VlTotal.Value = value; }
        }
        /// <summary>
        /// Código de imposto da nota fiscal.
        /// </summary>
        public string CodigoImposto
        {
            // The tax code is text of size 50, stored separately from the CST fields.
            get { return this.m_CodigoImposto.GetString(); }
            set { this.m_CodigoImposto.Value = value; }
        }
        /// <summary>
        /// CST ICMS.
        /// </summary>
        public string CstIcms
        {
            // The same get and set pattern repeats for the ICMS, PIS, Cofins and IPI groups, each
            // made of a CST string plus base and value decimals.
            get { return this.m_CstIcms.GetString(); }
            set { this.m_CstIcms.Value = value; }
        }
        /// <summary>
        /// Base de ICMS.
        /// </summary>
        public decimal BaseIcms
        {
            // The base and the value are set independently; nothing here derives ValorIcms from
            // BaseIcms and AliquotaIcms.
            get { return this.m_BaseIcms.GetDecimal(); }
            set { this.m_BaseIcms.Value = value; }
        }
        /// <summary>
        /// Valor de ICMS.
        /// </summary>
        public decimal ValorIcms
        {
            // For example, a base of 100.00 at a rate of 18.00 would give 18.00 only if the caller
            // computes it, because this class only stores what it is given.
            get { return this.m_ValorIcms.GetDecimal(); }
            set { this.m_ValorIcms.Value = value; }
        }
        /// <summary>
        /// CST PIS.
        /// </summary>
        public string CstPis
        {
            // The PIS CST is text of size 6.
            get { return this.m_CstPis.GetString(); }
            set { this.m_CstPis.Value = value; }
        }
        /// <summary>
        /// Base de PIS.
        /// </summary>
        public decimal BasePis
        {
            // The PIS base uses scale 2.
            get { return this.m_BasePis.GetDecimal(); }
            set { this.m_BasePis.Value = value; }
        }
        /// <summary>
        /// Valor do PIS.
        /// </summary>
        public decimal ValorPis
        {
            // Stored as given, with no link to BasePis or AliquotaPis in this class.
            get { return this.m_ValorPis.GetDecimal(); }
            set { this.m_ValorPis.Value = value; }
        }
        /// <summary>
        /// CST Cofins.
        /// </summary>
        public string CstCofins
        {
            // The Cofins CST is text of size 6.
            get { return this.m_CstCofins.GetString(); }
            set { this.m_CstCofins.Value = value; }
        }
        /// <summary>
        /// BAse de Cofins.
        /// </summary>
        public decimal BaseCofins
        {
            // The Cofins base uses scale 2.
            get { return this.m_BaseCofins.GetDecimal(); }
            set { this.m_BaseCofins.Value = value; }
        }
        /// <summary>
        /// Valor de Cofins.
        /// </summary>
        public decimal ValorCofins
        {
            // Stored as given, with no link to BaseCofins or AliquotaCofins in this class.
            get { return this.m_ValorCofins.GetDecimal(); }
            set { this.m_ValorCofins.Value = value; }
        }
        /// <summary>
        /// CST IPI.
        /// </summary>
        public string CstIpi
        {
            // The IPI CST is text of size 6.
            get { return this.m_CstIpi.GetString(); }
            set { this.m_CstIpi.Value = value; }
        }
        /// <summary>
        /// Base de IPI.
        /// </summary>
        public decimal BaseIpi
        {
            // The IPI base uses scale 2.
            get { return this.m_BaseIpi.GetDecimal(); }
            set { this.m_BaseIpi.Value = value; }
        }
        /// <summary>
        /// Valor de IPI.
        /// </summary>
        public decimal ValorIpi
        {
            // Stored as given, with no link to BaseIpi or AliquotaIpi in this class.
            get { return this.m_ValorIpi.GetDecimal(); }
            set { this.m_ValorIpi.Value = value; }
        }

        /// <summary>
        /// Base de ICMS isenta.
        /// </summary>
        public decimal BaseIcmsIsentas
        {
            // The exempt base is stored beside BaseIcms and BaseIcmsOutras, and no total across
            // them is kept.
            get { return this.m_BaseIcmsIsentas.GetDecimal(); }
            set { this.m_BaseIcmsIsentas.Value = value; }
        }
        /// <summary>
        /// Valor de outras Bases de ICMS.
        /// </summary>
        public decimal BaseIcmsOutras
        {
            // The other-bases amount is stored as given.
            get { return this.m_BaseIcmsOutras.GetDecimal(); }
            set { this.m_BaseIcmsOutras.Value = value; }
        }
        /// <summary>
        /// Valor de ICMS Substituição.
        /// </summary>
        public decimal ValorIcmsSt
        {
            // The substitution value is independent of ValorIcms.
            get { return this.m_ValorIcmsSt.GetDecimal(); }
            set { this.m_ValorIcmsSt.Value = value; }
        }
        /// <summary>
        /// Valor de base de ICMS Substituição.
        /// </summary>
        public decimal BaseIcmsSt
        {
            // The substitution base is stored as given.
            get { return this.m_BaseIcmsSt.GetDecimal(); }
            set { this.m_BaseIcmsSt.Value = value; }
        }

        /// <summary>
        /// Aliquota de ICMS.
        /// </summary>
        public decimal AliquotaIcms
        {
            // The rate is stored as a plain decimal, so whether 18 or 0.18 is meant is set by
            // whoever fills it.
            get { return this.m_AliquotaIcms.GetDecimal(); }
            set { this.m_AliquotaIcms.Value = value; }
        }
        /// <summary>
        /// Aliquota de PIS.
        /// </summary>
        public decimal AliquotaPis
        {
            // Same scale-2 rate storage as AliquotaIcms.
            get { return this.m_AliquotaPis.GetDecimal(); }
            set { this.m_AliquotaPis.Value = value; }
        }
        /// <summary>
        /// Aliquota de Cofins.
        /// </summary>
        public decimal AliquotaCofins
        {
            // Same scale-2 rate storage as AliquotaIcms.
            get { return this.m_AliquotaCofins.GetDecimal(); }
            set { this.m_AliquotaCofins.Value = value; }
        }
        /// <summary>
        /// Aliquota de Ipi.
        /// </summary>
        public decimal AliquotaIpi
        {
            // Same scale-2 rate storage as AliquotaIcms.
            get { return this.m_AliquotaIpi.GetDecimal(); }
            set { this.m_AliquotaIpi.Value = value; }
        }
        /// <summary>
        /// Aliquota de ICMSST.
        /// </summary>
        public decimal AliquotaIcmsSt
        {
            // Backed by m_AliquotaIcmsST, the field whose name uses capital ST.
            get { return this.m_AliquotaIcmsST.GetDecimal(); }
            set { this.m_AliquotaIcmsST.Value = value; }
        }

        /// <summary>
        /// Conta contabil do item em estoque.
        /// </summary>
        public string ContaContabil
        {
            // The account is text of size 30.
            get { return this.m_ContaContabil.GetString(); }
            set { this.m_ContaContabil.Value = value; }
        }
        /// <summary>
        /// Nome do gurupo de itens do item.
        /// </summary>
        public string GrupoItens
        {
            // Backed by the widest field in the class, with a size of 1000.
            get { return this.m_GrupoItens.GetString(); }
            set { this.m_GrupoItens.Value = value; }
        }
        /// <summary>
        /// Participante do item.
        /// </summary>
        public string Participante
        {
            // The participant is text of size 60.
            get { return this.m_Participante.GetString(); }
            set { this.m_Participante.Value = value; }
        }

        /// <summary>
        /// Filtro por tipo de item.
        /// </summary>
        public string TipoItem
        {
            // The item type is text of size 10.
            get { return this.m_TipoItem.GetString(); }
            set { this.m_TipoItem.Value = value; }
        }

        /// <summary>
        /// Filtro por tipo de importação produtos importados/produzidos.
        /// </summary>
        public string FonteProduto
        {
            // The product source is text of size 3.
            get { return this.m_FonteProduto.GetString(); }
            set { this.m_FonteProduto.Value = value; }
        }

        #endregion PROPERTIES

        #region AUXILIARY METHODS

        /// <summary>
        /// Builds a new dictionary on every call, keyed by column name with the header label as
        /// value. It covers 51 columns and leaves out Id, InventarioFiscalId, Computador, Usuario,
        /// DescDeposito, CardName and Descricao. A column added to the class appears here only if
        /// it is also added to this list.
        /// </summary>
        public static Dictionary<String, String> ObterColunasParaExcel()
        {
            // A collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException when the method runs. A new column therefore needs a FieldsName
            // value that is not already listed.
            return new Dictionary<String, String>
            {
                { FieldsName.Deposito,          FieldsDescription.Deposito },
                { FieldsName.CodPropriedade,    FieldsDescription.CodPropriedade },
                { FieldsName.Propriedade,       FieldsDescription.Propriedade },
                { FieldsName.BPCode,            FieldsDescription.BPCode },
                { FieldsName.CNPJ,              FieldsDescription.CNPJ },
                { FieldsName.CPF,               FieldsDescription.CPF },
                { FieldsName.SUFRAMA,           FieldsDescription.SUFRAMA },
                { FieldsName.IE,                FieldsDescription.IE },
                { FieldsName.UF,                FieldsDescription.UF },
                { FieldsName.PkAddres,          FieldsDescription.PkAddres },
                { FieldsName.Municipio,         FieldsDescription.Municipio },
                { FieldsName.Endereco,          FieldsDescription.Endereco },
                { FieldsName.Numero,            FieldsDescription.Numero },
                { FieldsName.Complemento,       FieldsDescription.Complemento },
                { FieldsName.Bairro,            FieldsDescription.Bairro },
                { FieldsName.Cep,               FieldsDescription.Cep },
                { FieldsName.Pais,              FieldsDescription.Pais },
                { FieldsName.CodIBGE,           FieldsDescription.CodIBGE },
                { FieldsName.Item,              FieldsDescription.Item },
                { FieldsName.Ncm,               FieldsDescription.Ncm },
                { FieldsName.Unidade,           FieldsDescription.Unidade },
                { FieldsName.Qtd,               FieldsDescription.Qtd },
                { FieldsName.Custo,             FieldsDescription.Custo },
                { FieldsName.VlTotal,           FieldsDescription.VlTotal },
                { FieldsName.CodigoImposto,     FieldsDescription.CodigoImposto },
                { FieldsName.CstIcms,           FieldsDescription.CstIcms },
                { FieldsName.BaseIcms,          FieldsDescription.BaseIcms },
                { FieldsName.ValorIcms,         FieldsDescription.ValorIcms  },
                { FieldsName.CstPis,            FieldsDescription.CstPis },
                { FieldsName.BasePis,           FieldsDescription.BasePis },
                { FieldsName.ValorPis,          FieldsDescription.ValorPis },
                { FieldsName.CstCofins,         FieldsDescription.CstCofins },
                { FieldsName.BaseCofins,        FieldsDescription.BaseCofins },
                { FieldsName.ValorCofins,       FieldsDescription.ValorCofins },
                { FieldsName.CstIpi,            FieldsDescription.CstIpi },
                { FieldsName.BaseIpi,           FieldsDescription.BaseIpi },
                { FieldsName.ValorIpi,          FieldsDescription.ValorIpi },
                { FieldsName.BaseIcmsIsentas,   FieldsDescription.BaseIcmsIsentas },
                { FieldsName.BaseIcmsOutras,    FieldsDescription.BaseIcmsOutras },
                { FieldsName.ValorIcmsSt,       FieldsDescription.ValorIcmsSt },
                { FieldsName.BaseIcmsSt,        FieldsDescription.BaseIcmsSt },
                { FieldsName.AliquotaIcms,      FieldsDescription.AliquotaIcms },
                { FieldsName.AliquotaPis,       FieldsDescription.AliquotaPis },
                { FieldsName.AliquotaCofins,    FieldsDescription.AliquotaCofins },
                { FieldsName.AliquotaIpi,       FieldsDescription.AliquotaIpi },
                { FieldsName.AliquotaIcmsSt,    FieldsDescription.AliquotaIcmsSt },
                { FieldsName.ContaContabil,     FieldsDescription.ContaContabil },
                { FieldsName.GrupoItens,        FieldsDescription.GrupoItens },
                { FieldsName.Participante,      FieldsDescription.Participante },
                { FieldsName.TipoItem,          FieldsDescription.TipoItem },
                { FieldsName.FonteProduto,      FieldsDescription.FonteProduto }
            };
        }

        #endregion AUXILIARY METHODS


        #region CLASSES

        /// <summary>
        /// Holds the table name passed to the base constructor. It is static readonly rather than
        /// const, so it is read at run time and cannot be used in a switch case or an attribute.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Changing this string changes the table name that every instance hands to
            /// TableAdapter.
            /// </summary>
            public static readonly String TableName = "InventarioFiscalItem";
        }

        // Nomes dos campos da tabela.
        public struct FieldsName
        {
            /// <summary>
            /// Each value equals its member name, and the same strings serve as the column names of
            /// the fields and as the keys of the Excel map, so renaming one value changes both. The
            /// members are static readonly, not const.
            /// </summary>
            public static readonly String Id = "Id";
            public static readonly String InventarioFiscalId = "InventarioFiscalId";
            public static readonly String Computador = "Computador";
            public static readonly String Usuario = "Usuario";

            /// <summary>
            /// These name strings are passed to the TableAdapterField constructors above, so the
            /// two lists must stay in step when a column is added.
            /// </summary>
            public static readonly String Deposito = "Deposito";
            public static readonly String DescDeposito = "DescDeposito";
            public static readonly String CodPropriedade = "CodPropriedade";
            public static readonly String Propriedade = "Propriedade";
            public static readonly String BPCode = "BPCode";
            public static readonly String CardName = "CardName";
            public static readonly String CNPJ = "CNPJ";
            public static readonly String CPF = "CPF";
            public static readonly String SUFRAMA = "SUFRAMA";
            public static readonly String IE = "IE";
            public static readonly String UF = "UF";
            public static readonly String PkAddres = "PkAddres";
            public static readonly String Municipio = "Municipio";
            public static readonly String Endereco = "Endereco";
            public static readonly String Numero = "Numero";
            public static readonly String Complemento = "Complemento";
            public static readonly String Bairro = "Bairro";
            public static readonly String Cep = "Cep";
            public static readonly String Pais = "Pais";
            public static readonly String CodIBGE = "CodIBGE";
            public static readonly String Item = "Item";
            public static readonly String Descricao = "Descricao";
            public static readonly String Ncm = "Ncm";
            public static readonly String Unidade = "Unidade";
            public static readonly String Qtd = "Qtd";
            public static readonly String Custo = "Custo";
            public static readonly String VlTotal = "VlTotal";
            public static readonly String CodigoImposto = "CodigoImposto";
            public static readonly String CstIcms = "CstIcms";
            public static readonly String BaseIcms = "BaseIcms";
            public static readonly String ValorIcms = "ValorIcms";
            public static readonly String CstPis = "CstPis";
            public static readonly String BasePis = "BasePis";
            public static readonly String ValorPis = "ValorPis";
            public static readonly String CstCofins = "CstCofins";
            public static readonly String BaseCofins = "BaseCofins";
            public static readonly String ValorCofins = "ValorCofins";
            public static readonly String CstIpi = "CstIpi";
            public static readonly String BaseIpi = "BaseIpi";
            public static readonly String ValorIpi = "ValorIpi";
            public static readonly String BaseIcmsIsentas = "BaseIcmsIsentas";
            public static readonly String BaseIcmsOutras = "BaseIcmsOutras";
            public static readonly String ValorIcmsSt = "ValorIcmsSt";
            public static readonly String BaseIcmsSt = "BaseIcmsSt";
            /// <summary>
            /// AliquotaIcmsSt comes before AliquotaIcms here, but nothing uses the order of these
            /// members, since each one is looked up by name.
            /// </summary>
            public static readonly String AliquotaIcmsSt = "AliquotaIcmsSt";
            public static readonly String AliquotaIcms = "AliquotaIcms";
            public static readonly String AliquotaPis = "AliquotaPis";
            public static readonly String AliquotaCofins = "AliquotaCofins";
            public static readonly String AliquotaIpi = "AliquotaIpi";
            public static readonly String ContaContabil = "ContaContabil";
            public static readonly String GrupoItens = "GrupoItens";
            public static readonly String Participante = "Participante";
            public static readonly String TipoItem = "TipoItem";
            /// <summary>
            /// FonteProduto is the last column name, matching the last field and the last entry of
            /// the Excel map.
            /// </summary>
            public static readonly String FonteProduto = "FonteProduto";
        }

        // Descrições dos campos da tabela.
        public struct FieldsDescription
        {
            /// <summary>
            /// These labels feed the description argument of most fields and the values of the
            /// Excel map. Unlike the field names, several differ from their member names, for
            /// example "Nº" for Id and "Código Item" for Item.
            /// </summary>
            public static readonly String Id = "Nº";
            public static readonly String InventarioFiscalId = "InventarioFiscal";
            public static readonly String Computador = "Computador";
            public static readonly String Usuario = "Usuario";

            /// <summary>
            /// Deposito and DescDeposito have distinct labels, but only Deposito reaches the Excel
            /// map.
            /// </summary>
            public static readonly String Deposito = "Código do Depósito";
            public static readonly String DescDeposito = "Nome do Depósito";
            public static readonly String CodPropriedade = "Código Propriedade";
            public static readonly String Propriedade = "Propriedade";
            public static readonly String BPCode = "Parceiro de Negócios";
            public static readonly String CardName = "Nome do Parceiro de Negócios";
            public static readonly String CNPJ = "CNPJ";
            public static readonly String CPF = "CPF";
            public static readonly String SUFRAMA = "SUFRAMA";
            public static readonly String IE = "Inscrição Estadual";
            public static readonly String UF = "UF";
            /// <summary>
            /// The address labels from here to CodIBGE are not used by their fields, which pass
            /// null, but they are still read by ObterColunasParaExcel.
            /// </summary>
            public static readonly String PkAddres = "Código do Endereço";
            public static readonly String Municipio = "Município";
            public static readonly String Endereco = "Endereço";
            public static readonly String Numero = "Número";
            public static readonly String Complemento = "Complemento";
            public static readonly String Bairro = "Bairro";
            public static readonly String Cep = "CEP";
            public static readonly String Pais = "País";
            public static readonly String CodIBGE = "Código IBGE";
            public static readonly String Item = "Código Item";
            /// <summary>
            /// Descricao keeps its label here even though the Excel map leaves this column out.
            /// </summary>
            public static readonly String Descricao = "Descricão";
            public static readonly String Ncm = "Ncm";
            public static readonly String Unidade = "Unidade";
            public static readonly String Qtd = "Qtd";
            public static readonly String Custo = "Custo";
            public static readonly String VlTotal = "Valor Total";
            public static readonly String CodigoImposto = "Código de Imposto";
            public static readonly String CstIcms = "Cst Icms";
            public static readonly String BaseIcms = "Base Icms";
            public static readonly String ValorIcms = "Valor Icms";
            public static readonly String CstPis = "Cst Pis";
            public static readonly String BasePis = "Base Pis";
            public static readonly String ValorPis = "Valor Pis";
            public static readonly String CstCofins = "Cst Cofins";
            public static readonly String BaseCofins = "Base Cofins";
            public static readonly String ValorCofins = "Valor Cofins";
            public static readonly String CstIpi = "Cst Ipi";
            public static readonly String BaseIpi = "Base Ipi";
            public static readonly String ValorIpi = "Valor Ipi";
            public static readonly String BaseIcmsIsentas = "Base Icms Isentas";
            public static readonly String BaseIcmsOutras = "Base Icms Outras";
            public static readonly String ValorIcmsSt = "Valor Icms St";
            public static readonly String BaseIcmsSt = "Base Icms St";
            /// <summary>
            /// AliquotaIcmsSt is listed before AliquotaIcms, as in FieldsName.
            /// </summary>
            public static readonly String AliquotaIcmsSt = "Aliquota Icms St";
            public static readonly String AliquotaIcms = "Aliquota Icms";
            public static readonly String AliquotaPis = "Aliquota Pis";
            public static readonly String AliquotaCofins = "Aliquota Cofins";
            public static readonly String AliquotaIpi = "Aliquota Ipi";
            public static readonly String ContaContabil = "Conta Contábil";
            public static readonly String GrupoItens = "Grupo de Itens";
            public static readonly String Participante = "Participante";
            /// <summary>
            /// TipoItem and FonteProduto use their member names as labels, so their Excel headers
            /// show these same words.
            /// </summary>
            public static readonly String TipoItem = "TipoItem";
            public static readonly String FonteProduto = "FonteProduto";
        }

        #endregion CLASSES
    }
}
