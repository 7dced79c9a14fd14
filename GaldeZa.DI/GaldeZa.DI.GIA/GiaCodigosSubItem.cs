/*
 * Maps one row of the GiaCodigosSubItem table onto typed properties, each backed by a
 * TableAdapterField declared at the top of the class. It also rejects saves that would duplicate a
 * SequencialOcorrencia value. The parameterless constructor binds the adapter to its table name
 * and subscribes to three base-class events: before-add and before-update both route to
 * ValidateField, while after-create runs a routine that builds a fixed catalogue of 93 sub-item
 * codes and hands them to SaveLines in one call. ValidateField reloads the stored rows that share
 * this row's sequence number through DBTaxOne and throws on a clash with a row that is not
 * deleted. The nested structs hold the table name, column names and labels that the fields, the
 * query and the constructor share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.GIA
{
    /// <summary>
    /// Persistence, record state (StateRecord), CopyBy and SaveLines are inherited from
    /// TableAdapter. This class adds the column declarations, the uniqueness rule and the seed
    /// data. Every public property reads and writes through its matching TableAdapterField object
    /// rather than through a plain backing variable, so the field objects below are the single
    /// place where a row's values live.
    /// </summary>
    public class GiaCodigosSubItem : TableAdapter
    {
        /// <summary>
        /// Identity column. It is the only field declared with DbType.Int32 plus the extra
        /// arguments 11, 0, true, true, which the other fields do not pass. ValidateField compares
        /// this value to tell the row being saved apart from other stored rows that share its
        /// SequencialOcorrencia. That comparison is what stops a row that is updated in place from
        /// counting as its own duplicate.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// The table's business key. ValidateField filters the database query on this column and
        /// requires its value to be unique among rows that are not in the Deleted state. The seeded
        /// values run from 201 to 1499, and each seeded row repeats its value, zero-padded, in
        /// Numero.
        /// </summary>
        private TableAdapterField m_SequencialOcorrencia = new TableAdapterField(FieldsName.SequencialOcorrencia, FieldsDescription.SequencialOcorrencia, DbType.Int32);
        /// <summary>
        /// String-valued fields use the overload that takes a number in place of a DbType, here 1.
        /// Every seeded row stores a one-character value in this column.
        /// </summary>
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 1);
        /// <summary>
        /// Integer column read back with GetInt32. All seeded rows store the same value, 2.
        /// </summary>
        private TableAdapterField m_SubTipo = new TableAdapterField(FieldsName.SubTipo, FieldsDescription.SubTipo, DbType.Int32);
        /// <summary>
        /// Text column created with 5, which matches the five characters of every seeded code. The
        /// seed builds the code by left-padding the sequence number with zeros to five digits:
        /// sequence 201 becomes "00201", and the four-digit 1499 becomes "01499". A sequence number
        /// of six or more digits would no longer fit this pattern.
        /// </summary>
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 5);
        /// <summary>
        /// Description column, created with the largest numeric argument in the class, 1000. The
        /// seeded descriptions are full sentences, so this column carries the longest strings of
        /// any row.
        /// </summary>
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 1000);
        /// <summary>
        /// Start-of-validity date, read back through GetDateTime. Wherever the seeding routine sets
        /// this column, it assigns the one date held in its local DataInicio variable.
        /// </summary>
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        /// <summary>
        /// End-of-validity date, declared like DataInicio with DbType.DateTime and exposed through
        /// the DataFinal property.
        /// </summary>
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        /// <summary>
        /// Legal-basis text column. Most seeded rows hold a citation string here. The codes ending
        /// in 99 instead hold a placeholder saying the contributor fills it in.
        /// </summary>
        private TableAdapterField m_Legislacao = new TableAdapterField(FieldsName.Legislacao, FieldsDescription.Legislacao, 200);
        /// <summary>
        /// The three complementary-data fields are named m_TipoDadoComplementar1 to 3 but are
        /// registered under the column names TipoDado1 to 3 and exposed as the properties TipoDado1
        /// to 3. A text search for one spelling will therefore not find the other. The seed sets
        /// all three to empty strings.
        /// </summary>
        private TableAdapterField m_TipoDadoComplementar1 = new TableAdapterField(FieldsName.TipoDado1, FieldsDescription.TipoDado1, 100);
        private TableAdapterField m_TipoDadoComplementar2 = new TableAdapterField(FieldsName.TipoDado2, FieldsDescription.TipoDado2, 100);
        private TableAdapterField m_TipoDadoComplementar3 = new TableAdapterField(FieldsName.TipoDado3, FieldsDescription.TipoDado3, 100);
        /// <summary>
        /// One-character flag column. The seed writes the same single letter to every catalogue row
        /// it builds.
        /// </summary>
        private TableAdapterField m_Ativo = new TableAdapterField(FieldsName.Ativo, FieldsDescription.Ativo, 1);

        /// <summary>
        /// Binds the instance to the table named in Definition.TableName, passing false as the base
        /// constructor's second argument. Only instances built through this constructor carry the
        /// validation and seeding subscriptions below. The copy constructor further down subscribes
        /// none of them.
        /// </summary>
        public GiaCodigosSubItem()
            : base(Definition.TableName, false)
        {
            // Subscribes the seeding routine with the short method-group syntax. Because the
            // constructor subscribes once per instance, each time the base class raises
            // OnAfterCreate on this instance, the catalogue routine runs once.
            OnAfterCreate += GiaCodigosSubItem_OnAfterCreate;
            // The add path and the update path share one handler, so new rows and edited rows are
            // checked by the same duplicate rule. The explicit TableAdapterEventHandler wrapping
            // here produces the same kind of subscription as the method-group form on the line
            // above.
            OnBeforeAdd += new TableAdapterEventHandler(GiaCodigosSubItem_OnBeforeSave);
            OnBeforeUpdate += new TableAdapterEventHandler(GiaCodigosSubItem_OnBeforeSave);

        }

        /// <summary>
        /// Shared before-add and before-update handler. It ignores both sender and e and validates
        /// the current instance. Any exception from ValidateField is therefore thrown from inside
        /// the base class's event invocation, not from code in this class that a caller could wrap.
        /// </summary>
        void GiaCodigosSubItem_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            ValidateField();
        }

        /// <summary>
        /// Enforces that SequencialOcorrencia is unique among stored rows that are not deleted.
        /// Each call costs one database query through DBTaxOne.GetAll, and the comparison then runs
        /// in memory over the returned list rather than as a single existence query. When nothing
        /// matches, or only this row itself comes back, the method returns without effect.
        /// </summary>
        private void ValidateField()
        {
            // Loads only the rows whose SequencialOcorrencia column equals this instance's value,
            // using the column name from FieldsName as the filter key. When this row is already
            // stored, it appears in the result itself. That is why the check below must exclude
            // rows with a matching ID.
            List<GiaCodigosSubItem> lstCodigosSubItem = DBTaxOne.GetAll<GiaCodigosSubItem>(new KeyValuePair<string, object>(FieldsName.SequencialOcorrencia, SequencialOcorrencia));

            // A returned row counts as a clash only if it has a different ID, the same sequence
            // number, and a StateRecord other than eState.Deleted. Example: saving the row with ID
            // 7 and sequence 203, the query returns ID 7 (itself) and ID 12 (also 203, not
            // deleted), so the method throws because of ID 12. If ID 12 were marked Deleted, or
            // only ID 7 came back, the save would continue.
            if (lstCodigosSubItem.Exists(c => c.ID != ID && c.SequencialOcorrencia == SequencialOcorrencia && c.StateRecord != eState.Deleted))
            {
                // The Portuguese message embeds the offending sequence number in brackets, for
                // example "[203]". The exception is a plain Exception, so callers have no more
                // specific type to catch for this case.
                throw new Exception(string.Format("Não pode haver código GIA com SequencialOcorrencia duplicado. Código da GIA [{0}]", this.SequencialOcorrencia));
            }
        }
        /// <summary>
        /// Builds the catalogue of sub-item codes when the base class raises OnAfterCreate. It
        /// obtains 93 objects from DBTaxOne.CreateObject, sets their columns and appends each to a
        /// local list, then hands the finished list to SaveLines in one call. The sequence numbers
        /// fall into five ranges: 201–225 plus 299, 301–310 plus 399, 701–747 plus 799, 801–806
        /// plus 899, and the single code 1499. The objects are built in ascending order of sequence
        /// number.
        /// </summary>
        void GiaCodigosSubItem_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // One local date shared by the seeded rows. The local has the same name as the
            // DataInicio property, so inside this method the bare name DataInicio means the local.
            // A line such as sub.DataInicio = DataInicio copies the local into the other object's
            // property and leaves this instance's own DataInicio untouched.
            DateTime DataInicio = new DateTime(2000, 11, 22);
            // A failure while building any object or while saving the list lands in the catch at
            // the bottom of the method. That includes an exception raised by CreateObject, by a
            // property setter or by SaveLines.
            try
            {
                // Holds the seeded rows in the order they are built, which is ascending
                // SequencialOcorrencia from 201 to 1499. The list is local, so it is discarded
                // once the method returns.
                List<GiaCodigosSubItem> lstCadastro = new List<GiaCodigosSubItem>();

                // Rows come from the DBTaxOne factory rather than from the new operator. The
                // blocks that follow set, in order: sequence number, Tipo, SubTipo, padded Numero,
                // description, legal text, start date, flag and the three complementary-data
                // strings. Each block then appends its object to the list.
                GiaCodigosSubItem sub = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 201
                // Sequence 201 pairs with Numero "00201". The two columns carry the same number,
                // one as an int and one as five zero-padded characters. Nothing in the class ties
                // them together, so changing one requires the matching change to the other.
                sub.SequencialOcorrencia = 201;
                sub.Tipo = "N";
                sub.SubTipo = 2;
                sub.Numero = "00201";
                sub.Descricao = "Crédito acumulado utilizável apropriado no período.";
                sub.Legislacao = "Artigo 72 do RICMS/00 e Portaria CAT-53/96";
                sub.DataInicio = DataInicio;
                // The flag is a single letter, which fits the one-character width given to
                // m_Ativo.
                sub.Ativo = "I";
                // The three complementary-data columns receive explicit empty strings, so the row
                // starts with defined values in them rather than whatever the field objects hold
                // by default.
                sub.TipoDado1 = "";
                sub.TipoDado2 = "";
                sub.TipoDado3 = "";
                // Add only places the object in the local list. It is persisted together with the
                // rest of the list at the SaveLines call.
                lstCadastro.Add(sub);

                // Entries 202 to 225 repeat the 201 pattern with consecutive sequence numbers.
                // Between them, only the description and legal-basis strings change, while Tipo,
                // SubTipo, the flag and the date stay the same.
                GiaCodigosSubItem sub1 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 202
                sub1.SequencialOcorrencia = 202;
                sub1.Tipo = "N";
                sub1.SubTipo = 2;
                sub1.Numero = "00202";
                sub1.Descricao = "Diferença de imposto apurada por contribuinte.";
                sub1.Legislacao = "Artigo 108 do RICMS/00";
                sub1.DataInicio = DataInicio;
                sub1.Ativo = "I";
                sub1.TipoDado1 = "";
                sub1.TipoDado2 = "";
                sub1.TipoDado3 = "";
                lstCadastro.Add(sub1);

                GiaCodigosSubItem sub2 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 203
                sub2.SequencialOcorrencia = 203;
                sub2.Tipo = "N";
                sub2.SubTipo = 2;
                sub2.Numero = "00203";
                sub2.Descricao = "Reserva de Crédito Acumulado para liquidação de débito fiscal";
                sub2.Legislacao = "Artigo 588, § 1º do RICMS/00 e Artigo 15 da Portaria CAT-53/96";
                sub2.DataInicio = DataInicio;
                sub2.Ativo = "I";
                sub2.TipoDado1 = "";
                sub2.TipoDado2 = "";
                sub2.TipoDado3 = "";
                lstCadastro.Add(sub2);

                GiaCodigosSubItem sub3 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 204
                sub3.SequencialOcorrencia = 204;
                sub3.Tipo = "N";
                sub3.SubTipo = 2;
                sub3.Numero = "00204";
                sub3.Descricao = "Devolução de Crédito Acumulado.";
                sub3.Legislacao = "Artigo 77 do RICMS/00 e Portaria CAT-53/96";
                sub3.DataInicio = DataInicio;
                sub3.Ativo = "I";
                sub3.TipoDado1 = "";
                sub3.TipoDado2 = "";
                sub3.TipoDado3 = "";
                lstCadastro.Add(sub3);

                GiaCodigosSubItem sub4 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 205
                sub4.SequencialOcorrencia = 205;
                sub4.Tipo = "N";
                sub4.SubTipo = 2;
                sub4.Numero = "00205";
                sub4.Descricao = "Transferência de Crédito Simples do ICMS.";
                sub4.Legislacao = "Artigo 70 do RICMS/00";
                sub4.DataInicio = DataInicio;
                sub4.Ativo = "I";
                sub4.TipoDado1 = "";
                sub4.TipoDado2 = "";
                sub4.TipoDado3 = "";
                lstCadastro.Add(sub4);

                GiaCodigosSubItem sub5 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 206
                sub5.SequencialOcorrencia = 206;
                sub5.Tipo = "N";
                sub5.SubTipo = 2;
                sub5.Numero = "00206";
                sub5.Descricao = "Entrada de mercadoria com imposto a pagar ou utilização de serviços com imposto a pagar.";
                sub5.Legislacao = "Artigo 116, I do RICMS/00";
                sub5.DataInicio = DataInicio;
                sub5.Ativo = "I";
                sub5.TipoDado1 = "";
                sub5.TipoDado2 = "";
                sub5.TipoDado3 = "";
                lstCadastro.Add(sub5);

                GiaCodigosSubItem sub6 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 207
                sub6.SequencialOcorrencia = 207;
                sub6.Tipo = "N";
                sub6.SubTipo = 2;
                sub6.Numero = "00207";
                sub6.Descricao = "Entrada de mercadoria, oriunda de outro Estado, destinada a uso, consumo ou integração no ativo imobilizado ou utilização de serviço iniciado fora de terrritório paulista - Diferencial de alíquota.";
                sub6.Legislacao = "Artigo 117, II do RICMS/00";
                sub6.DataInicio = DataInicio;
                sub6.Ativo = "I";
                sub6.TipoDado1 = "";
                sub6.TipoDado2 = "";
                sub6.TipoDado3 = "";
                lstCadastro.Add(sub6);

                GiaCodigosSubItem sub7 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 208
                sub7.SequencialOcorrencia = 208;
                sub7.Tipo = "N";
                sub7.SubTipo = 2;
                sub7.Numero = "00208";
                sub7.Descricao = "Complemento do imposto por contribuinte substituído -Complemento de Substituição Tributária";
                sub7.Legislacao = "Artigo 265 do RICMS/00 e Artigo 7º, I, daPortaria CAT-17/99";
                sub7.DataInicio = DataInicio;
                sub7.Ativo = "I";
                sub7.TipoDado1 = "";
                sub7.TipoDado2 = "";
                sub7.TipoDado3 = "";
                lstCadastro.Add(sub7);

                GiaCodigosSubItem sub8 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 209
                sub8.SequencialOcorrencia = 209;
                sub8.Tipo = "N";
                sub8.SubTipo = 2;
                sub8.Numero = "00209";
                sub8.Descricao = "Ressarcimento de substituição tributária por Pedido de Liquidação de Débito Fiscal";
                sub8.Legislacao = "Artigo 270, § 2º do RICMS/00 e Artigo 7º, § 1º da Portaria CAT-17/99";
                sub8.DataInicio = DataInicio;
                sub8.Ativo = "I";
                sub8.TipoDado1 = "";
                sub8.TipoDado2 = "";
                sub8.TipoDado3 = "";
                lstCadastro.Add(sub8);

                GiaCodigosSubItem sub9 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 210
                sub9.SequencialOcorrencia = 210;
                sub9.Tipo = "N";
                sub9.SubTipo = 2;
                sub9.Numero = "00210";
                sub9.Descricao = "Ressarcimento de substituição tributária por Nota Fiscal de Ressarcimento";
                sub9.Legislacao = "Artigo 270, II do RICMS/00 e Artigo 7º, § 1º da Portaria CAT-17/99";
                sub9.DataInicio = DataInicio;
                sub9.Ativo = "I";
                sub9.TipoDado1 = "";
                sub9.TipoDado2 = "";
                sub9.TipoDado3 = "";
                lstCadastro.Add(sub9);

                GiaCodigosSubItem sub10 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 211
                sub10.SequencialOcorrencia = 211;
                sub10.Tipo = "N";
                sub10.SubTipo = 2;
                sub10.Numero = "00211";
                sub10.Descricao = "Ressarcimento de substituição tributária por Pedido de Ressarcimento";
                sub10.Legislacao = "Artigo 270, III do RICMS/00 e Artigo 7º, § 1º da Portaria CAT-17/99";
                sub10.DataInicio = DataInicio;
                sub10.Ativo = "I";
                sub10.TipoDado1 = "";
                sub10.TipoDado2 = "";
                sub10.TipoDado3 = "";
                lstCadastro.Add(sub10);

                GiaCodigosSubItem sub11 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 212
                sub11.SequencialOcorrencia = 212;
                sub11.Tipo = "N";
                sub11.SubTipo = 2;
                sub11.Numero = "00212";
                sub11.Descricao = "Estabelecimento que receber de outro Estado, mercadoria abrangida pela substituição tributária, quando a responsabilidade pelo pagamento do imposto seja a ele atribuída  -valor do imposto incidente sobre sua própria operação.";
                sub11.Legislacao = "Artigo 277, § 2º, itens 1, a e 2 do RICMS/00";
                sub11.DataInicio = DataInicio;
                sub11.Ativo = "I";
                sub11.TipoDado1 = "";
                sub11.TipoDado2 = "";
                sub11.TipoDado3 = "";
                lstCadastro.Add(sub11);

                GiaCodigosSubItem sub12 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 213
                sub12.SequencialOcorrencia = 213;
                sub12.Tipo = "N";
                sub12.SubTipo = 2;
                sub12.Numero = "00213";
                sub12.Descricao = "Sujeito passivo por substituição que realizar operação fora do estabelecimento, sem destinatário certo, com mercadoria abrangida pela Substituição Tributária -ICMS próprio em remessa para venda fora do estabelecimento";
                sub12.Legislacao = "Artigo 284, II, b do RICMS/00";
                sub12.DataInicio = DataInicio;
                sub12.Ativo = "I";
                sub12.TipoDado1 = "";
                sub12.TipoDado2 = "";
                sub12.TipoDado3 = "";
                lstCadastro.Add(sub12);

                GiaCodigosSubItem sub13 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 214
                sub13.SequencialOcorrencia = 214;
                sub13.Tipo = "N";
                sub13.SubTipo = 2;
                sub13.Numero = "00214";
                sub13.Descricao = "Entrada de resíduo de materiais em estabelecimento industrial";
                sub13.Legislacao = "Artigo 392, § 1º, 3 do RICMS/00";
                sub13.DataInicio = DataInicio;
                sub13.Ativo = "I";
                sub13.TipoDado1 = "";
                sub13.TipoDado2 = "";
                sub13.TipoDado3 = "";
                lstCadastro.Add(sub13);

                GiaCodigosSubItem sub14 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 215
                sub14.SequencialOcorrencia = 215;
                sub14.Tipo = "N";
                sub14.SubTipo = 2;
                sub14.Numero = "00215";
                sub14.Descricao = "Entrada de metais não-ferrosos em estabelecimentos industriais.(Validade até a referência 08/2000).";
                sub14.Legislacao = "Artigo 379-A, , III do RICMS/91";
                sub14.DataInicio = DataInicio;
                sub14.Ativo = "I";
                sub14.TipoDado1 = "";
                sub14.TipoDado2 = "";
                sub14.TipoDado3 = "";
                lstCadastro.Add(sub14);

                GiaCodigosSubItem sub15 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 216
                sub15.SequencialOcorrencia = 216;
                sub15.Tipo = "N";
                sub15.SubTipo = 2;
                sub15.Numero = "00216";
                sub15.Descricao = "Remessa para venda fora do estabelecimento.";
                sub15.Legislacao = "Artigo 434, § 1º, 2 do RICMS/00";
                sub15.DataInicio = DataInicio;
                sub15.Ativo = "I";
                sub15.TipoDado1 = "";
                sub15.TipoDado2 = "";
                sub15.TipoDado3 = "";
                lstCadastro.Add(sub15);

                GiaCodigosSubItem sub16 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 217
                sub16.SequencialOcorrencia = 217;
                sub16.Tipo = "N";
                sub16.SubTipo = 2;
                sub16.Numero = "00217";
                sub16.Descricao = "Diferença paga por empresa seguradora relativamente a peças adquiridas para emprego em conserto de veículo acidentado";
                sub16.Legislacao = "Artigo 7º, Anexo XIV do RICMS/00";
                sub16.DataInicio = DataInicio;
                sub16.Ativo = "I";
                sub16.TipoDado1 = "";
                sub16.TipoDado2 = "";
                sub16.TipoDado3 = "";
                lstCadastro.Add(sub16);

                GiaCodigosSubItem sub17 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 218
                sub17.SequencialOcorrencia = 218;
                sub17.Tipo = "N";
                sub17.SubTipo = 2;
                sub17.Numero = "00218";
                sub17.Descricao = "Transferência de saldo credor para estabelecimento centralizador";
                sub17.Legislacao = "Artigo 98, III do RICMS/00";
                sub17.DataInicio = DataInicio;
                sub17.Ativo = "I";
                sub17.TipoDado1 = "";
                sub17.TipoDado2 = "";
                sub17.TipoDado3 = "";
                lstCadastro.Add(sub17);

                GiaCodigosSubItem sub18 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 219
                sub18.SequencialOcorrencia = 219;
                sub18.Tipo = "N";
                sub18.SubTipo = 2;
                sub18.Numero = "00219";
                sub18.Descricao = "Recebimento de saldo devedor -estabelecimento centralizador";
                sub18.Legislacao = "Artigo 99 do RICMS/00";
                sub18.DataInicio = DataInicio;
                sub18.Ativo = "I";
                sub18.TipoDado1 = "";
                sub18.TipoDado2 = "";
                sub18.TipoDado3 = "";
                lstCadastro.Add(sub18);

                GiaCodigosSubItem sub19 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 220
                sub19.SequencialOcorrencia = 220;
                sub19.Tipo = "N";
                sub19.SubTipo = 2;
                sub19.Numero = "00220";
                sub19.Descricao = "Devolução de crédito acumulado mediante autorização eletrônica";
                sub19.Legislacao = "Artigo 77 do RICMS/00";
                sub19.DataInicio = DataInicio;
                sub19.Ativo = "I";
                sub19.TipoDado1 = "";
                sub19.TipoDado2 = "";
                sub19.TipoDado3 = "";
                lstCadastro.Add(sub19);

                GiaCodigosSubItem sub20 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 221
                sub20.SequencialOcorrencia = 221;
                sub20.Tipo = "N";
                sub20.SubTipo = 2;
                sub20.Numero = "00221";
                sub20.Descricao = "Apropriação de crédito acumulado mediante autorização eletrônica";
                sub20.Legislacao = "Artigo 72, II do RICMS/00";
                sub20.DataInicio = DataInicio;
                sub20.Ativo = "I";
                sub20.TipoDado1 = "";
                sub20.TipoDado2 = "";
                sub20.TipoDado3 = "";
                lstCadastro.Add(sub20);

                GiaCodigosSubItem sub21 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 222
                sub21.SequencialOcorrencia = 222;
                sub21.Tipo = "N";
                sub21.SubTipo = 2;
                sub21.Numero = "00222";
                sub21.Descricao = "Transferência de crédito acumulado –Protocolo ICM 12/84";
                sub21.Legislacao = "Artigo 73, V do RICMS/00";
                sub21.DataInicio = DataInicio;
                sub21.Ativo = "I";
                sub21.TipoDado1 = "";
                sub21.TipoDado2 = "";
                sub21.TipoDado3 = "";
                lstCadastro.Add(sub21);

                GiaCodigosSubItem sub22 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 223
                sub22.SequencialOcorrencia = 223;
                sub22.Tipo = "N";
                sub22.SubTipo = 2;
                sub22.Numero = "00223";
                sub22.Descricao = "Devolução de crédito recebido de Produtor Rural ou Cooperativa de Produtores Rurais mediante autorização eletrônica";
                sub22.Legislacao = "Artigo 70-E do RICMS/00";
                sub22.DataInicio = DataInicio;
                sub22.Ativo = "I";
                sub22.TipoDado1 = "";
                sub22.TipoDado2 = "";
                sub22.TipoDado3 = "";
                lstCadastro.Add(sub22);

                GiaCodigosSubItem sub23 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 224
                sub23.SequencialOcorrencia = 224;
                sub23.Tipo = "N";
                sub23.SubTipo = 2;
                sub23.Numero = "00224";
                sub23.Descricao = "Imposto devido na prestação de serviço de comunicação a usuário localizado neste Estado, na hipótese de inexistência de estabelecimento do prestador no território paulista";
                sub23.Legislacao = "Artigo 2º, §4º do Anexo XVII do RICMS/00";
                sub23.DataInicio = DataInicio;
                sub23.Ativo = "I";
                sub23.TipoDado1 = "";
                sub23.TipoDado2 = "";
                sub23.TipoDado3 = "";
                lstCadastro.Add(sub23);

                GiaCodigosSubItem sub24 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 225
                sub24.SequencialOcorrencia = 225;
                sub24.Tipo = "N";
                sub24.SubTipo = 2;
                sub24.Numero = "00225";
                sub24.Descricao = "Transferência de Crédito Simples do ICMS, decorrente da entradade bem destinado ao ativo permanente";
                sub24.Legislacao = "Artigo 70 do RICMS/00";
                sub24.DataInicio = DataInicio;
                sub24.Ativo = "I";
                sub24.TipoDado1 = "";
                sub24.TipoDado2 = "";
                sub24.TipoDado3 = "";
                lstCadastro.Add(sub24);

                // Sequence 299 closes the 2xx range after a jump from 225. Its description and
                // legal text are placeholders addressed to the contributor. Numero still follows
                // the five-digit rule as "00299".
                GiaCodigosSubItem sub25 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 299
                sub25.SequencialOcorrencia = 299;
                sub25.Tipo = "N";
                sub25.SubTipo = 2;
                sub25.Numero = "00299";
                sub25.Descricao = "OUTRAS HIPÓTESES - PREENCHIDA PELO CONTRIBUINTE";
                sub25.Legislacao = "PREENCHIDA PELO CONTRIBUINTE";
                sub25.DataInicio = DataInicio;
                sub25.Ativo = "I";
                sub25.TipoDado1 = "";
                sub25.TipoDado2 = "";
                sub25.TipoDado3 = "";
                lstCadastro.Add(sub25);

                // Start of the 3xx range: 301 to 310 with no gaps, then 399. The jump from 299 to
                // 301 keeps the list in ascending order.
                GiaCodigosSubItem sub26 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 301
                sub26.SequencialOcorrencia = 301;
                sub26.Tipo = "N";
                sub26.SubTipo = 2;
                sub26.Numero = "00301";
                sub26.Descricao = "Estorno de imposto creditado quando a mercadoria entrada no estabelecimento vier a perecer, deteriorar-se ou for objeto de roubo, furto ou extravio";
                sub26.Legislacao = "Artigo 67, I do RICMS/00";
                sub26.DataInicio = DataInicio;
                sub26.Ativo = "I";
                sub26.TipoDado1 = "";
                sub26.TipoDado2 = "";
                sub26.TipoDado3 = "";
                lstCadastro.Add(sub26);

                GiaCodigosSubItem sub27 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 302
                sub27.SequencialOcorrencia = 302;
                sub27.Tipo = "N";
                sub27.SubTipo = 2;
                sub27.Numero = "00302";
                sub27.Descricao = "Estorno de imposto creditado quando o serviço tomado ou a mercadoria adquirida for objeto de saída ou prestação de serviço não tributada.";
                sub27.Legislacao = "Artigo 67, II do RICMS/00";
                sub27.DataInicio = DataInicio;
                sub27.Ativo = "I";
                sub27.TipoDado1 = "";
                sub27.TipoDado2 = "";
                sub27.TipoDado3 = "";
                lstCadastro.Add(sub27);

                GiaCodigosSubItem sub28 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 303
                sub28.SequencialOcorrencia = 303;
                sub28.Tipo = "N";
                sub28.SubTipo = 2;
                sub28.Numero = "00303";
                sub28.Descricao = "Estorno de imposto creditado quando a mercadoria adquirida for integrada ou consumida em processo de industrialização ou produção rural, quando a saída não for tributada ou estiver isenta do imposto";
                sub28.Legislacao = "Artigo 67, III do RICMS/00";
                sub28.DataInicio = DataInicio;
                sub28.Ativo = "I";
                sub28.TipoDado1 = "";
                sub28.TipoDado2 = "";
                sub28.TipoDado3 = "";
                lstCadastro.Add(sub28);

                GiaCodigosSubItem sub29 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 304
                sub29.SequencialOcorrencia = 304;
                sub29.Tipo = "N";
                sub29.SubTipo = 2;
                sub29.Numero = "00304";
                sub29.Descricao = "Estorno de imposto creditado quando a mercadoria adquirida for integrada ou consumida em processode industrialização ou produção rural, quando a saída tiver base de cálculo reduzida";
                sub29.Legislacao = "Artigo 64, IV do RICMS/91";
                sub29.DataInicio = DataInicio;
                sub29.Ativo = "I";
                sub29.TipoDado1 = "";
                sub29.TipoDado2 = "";
                sub29.TipoDado3 = "";
                lstCadastro.Add(sub29);

                GiaCodigosSubItem sub30 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 305
                sub30.SequencialOcorrencia = 305;
                sub30.Tipo = "N";
                sub30.SubTipo = 2;
                sub30.Numero = "00305";
                sub30.Descricao = "Estorno do valor do crédito deduzido na guia de recolhimento nas saídas de café cru, em coco ou em grão";
                sub30.Legislacao = "Artigo 339, parágrafo único do RICMS/00";
                sub30.DataInicio = DataInicio;
                sub30.Ativo = "I";
                sub30.TipoDado1 = "";
                sub30.TipoDado2 = "";
                sub30.TipoDado3 = "";
                lstCadastro.Add(sub30);

                GiaCodigosSubItem sub31 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 306
                sub31.SequencialOcorrencia = 306;
                sub31.Tipo = "N";
                sub31.SubTipo = 2;
                sub31.Numero = "00306";
                sub31.Descricao = "Estorno do valor do crédito deduzido na guia de recolhimento nas saídas de gado em pé bovino e suíno";
                sub31.Legislacao = "Artigo 371, parágrafo único do RICMS/00";
                sub31.DataInicio = DataInicio;
                sub31.Ativo = "I";
                sub31.TipoDado1 = "";
                sub31.TipoDado2 = "";
                sub31.TipoDado3 = "";
                lstCadastro.Add(sub31);

                GiaCodigosSubItem sub32 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 307
                sub32.SequencialOcorrencia = 307;
                sub32.Tipo = "N";
                sub32.SubTipo = 2;
                sub32.Numero = "00307";
                sub32.Descricao = "Ativo Permanente -transferência de crédito remanescente.";
                sub32.Legislacao = "Artigo 4º DDTT, I, b, do RICMS/00";
                sub32.DataInicio = DataInicio;
                sub32.Ativo = "I";
                sub32.TipoDado1 = "";
                sub32.TipoDado2 = "";
                sub32.TipoDado3 = "";
                lstCadastro.Add(sub32);

                GiaCodigosSubItem sub33 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 308
                sub33.SequencialOcorrencia = 308;
                sub33.Tipo = "N";
                sub33.SubTipo = 2;
                sub33.Numero = "00308";
                sub33.Descricao = "Saídas de produtos agrícolas -ICMS recolhido pelo armazém geral, por guia de recolhimentos especiais.";
                sub33.Legislacao = "Artigo 4º DDTT, I, b, do RICMS/00";
                sub33.DataInicio = DataInicio;
                sub33.Ativo = "I";
                sub33.TipoDado1 = "";
                sub33.TipoDado2 = "";
                sub33.TipoDado3 = "";
                lstCadastro.Add(sub33);

                GiaCodigosSubItem sub34 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 309
                sub34.SequencialOcorrencia = 309;
                sub34.Tipo = "N";
                sub34.SubTipo = 2;
                sub34.Numero = "00309";
                sub34.Descricao = "Uso ou consumo da mercadoria ou serviço destinado à comercialização ou Industrialização";
                sub34.Legislacao = "Artigo 67, V do RICMS/00";
                sub34.DataInicio = DataInicio;
                sub34.Ativo = "I";
                sub34.TipoDado1 = "";
                sub34.TipoDado2 = "";
                sub34.TipoDado3 = "";
                lstCadastro.Add(sub34);

                GiaCodigosSubItem sub35 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 310
                sub35.SequencialOcorrencia = 310;
                sub35.Tipo = "N";
                sub35.SubTipo = 2;
                sub35.Numero = "00310";
                sub35.Descricao = "Estorno do imposto creditado na ocorrência 007.08";
                sub35.Legislacao = "Artigo 61, § 2º, Anexo VIII do RICMS/00";
                sub35.DataInicio = DataInicio;
                sub35.Ativo = "I";
                sub35.TipoDado1 = "";
                sub35.TipoDado2 = "";
                sub35.TipoDado3 = "";
                lstCadastro.Add(sub35);

                // 399 is the catch-all of the 3xx range. Unlike 299, 799 and 899, it stores the
                // full description text in Legislacao as well, not only the shorter placeholder.
                GiaCodigosSubItem sub36 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 399
                sub36.SequencialOcorrencia = 399;
                sub36.Tipo = "N";
                sub36.SubTipo = 2;
                sub36.Numero = "00399";
                sub36.Descricao = "OUTRAS HIPÓTESES -PREENCHIDA PELO CONTRIBUINTE";
                sub36.Legislacao = "OUTRAS HIPÓTESES -PREENCHIDA PELO CONTRIBUINTE";
                sub36.DataInicio = DataInicio;
                sub36.Ativo = "I";
                sub36.TipoDado1 = "";
                sub36.TipoDado2 = "";
                sub36.TipoDado3 = "";
                lstCadastro.Add(sub36);

                // Start of the 7xx range: 701 to 747 with no gaps, then 799. The trailing comment
                // writes the code as "0701", but the stored Numero is "00701", following the same
                // five-digit padding as the other rows.
                GiaCodigosSubItem sub37 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 0701
                sub37.SequencialOcorrencia = 701;
                sub37.Tipo = "N";
                sub37.SubTipo = 2;
                sub37.Numero = "00701";
                sub37.Descricao = "Recebimento de crédito simples do ICMS";
                sub37.Legislacao = "Artigo 70 do RICMS/00";
                sub37.DataInicio = DataInicio;
                sub37.Ativo = "I";
                sub37.TipoDado1 = "";
                sub37.TipoDado2 = "";
                sub37.TipoDado3 = "";
                lstCadastro.Add(sub37);

                GiaCodigosSubItem sub38 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 702
                sub38.SequencialOcorrencia = 702;
                sub38.Tipo = "N";
                sub38.SubTipo = 2;
                sub38.Numero = "00702";
                sub38.Descricao = "Reincorporação de crédito acumulado";
                sub38.Legislacao = "Artigo 80, I do RICMS/00 e Artigo 12 da Portaria CAT-53/96";
                sub38.DataInicio = DataInicio;
                sub38.Ativo = "I";
                sub38.TipoDado1 = "";
                sub38.TipoDado2 = "";
                sub38.TipoDado3 = "";
                lstCadastro.Add(sub38);

                GiaCodigosSubItem sub39 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 703
                sub39.SequencialOcorrencia = 703;
                sub39.Tipo = "N";
                sub39.SubTipo = 2;
                sub39.Numero = "00703";
                sub39.Descricao = "Reincorporação de crédito acumulado para reserva";
                sub39.Legislacao = "Artigo 80 do RICMS/00 e Artigo 15 da Portaria CAT-53/96";
                sub39.DataInicio = DataInicio;
                sub39.Ativo = "I";
                sub39.TipoDado1 = "";
                sub39.TipoDado2 = "";
                sub39.TipoDado3 = "";
                lstCadastro.Add(sub39);

                GiaCodigosSubItem sub40 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 704
                sub40.SequencialOcorrencia = 704;
                sub40.Tipo = "N";
                sub40.SubTipo = 2;
                sub40.Numero = "00704";
                sub40.Descricao = "Recebimento de crédito acumulado por fornecimento de matéria-prima, material secundário e de embalagem.";
                sub40.Legislacao = "Artigo 76, II do RICMS/00 e Artigo 9º da Portaria CAT-53/96";
                sub40.DataInicio = DataInicio;
                sub40.Ativo = "I";
                sub40.TipoDado1 = "";
                sub40.TipoDado2 = "";
                sub40.TipoDado3 = "";
                lstCadastro.Add(sub40);

                GiaCodigosSubItem sub41 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 705
                sub41.SequencialOcorrencia = 705;
                sub41.Tipo = "N";
                sub41.SubTipo = 2;
                sub41.Numero = "00705";
                sub41.Descricao = "Recebimento de crédito acumulado por fornecimento de máquina, aparelho ou equipamento industrial.";
                sub41.Legislacao = "Artigo 76, II do RICMS/00 e Artigo 9º da Portaria CAT-53/96";
                sub41.DataInicio = DataInicio;
                sub41.Ativo = "I";
                sub41.TipoDado1 = "";
                sub41.TipoDado2 = "";
                sub41.TipoDado3 = "";
                lstCadastro.Add(sub41);

                GiaCodigosSubItem sub42 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 706
                sub42.SequencialOcorrencia = 706;
                sub42.Tipo = "N";
                sub42.SubTipo = 2;
                sub42.Numero = "00706";
                sub42.Descricao = "Recebimento de crédito acumulado por fornecimento de máquina, aparelho ou equipamento industrial.";
                sub42.Legislacao = "Artigo 76, II do RICMS/00 e Artigo 9º da Portaria CAT-53/96";
                sub42.DataInicio = DataInicio;
                sub42.Ativo = "I";
                sub42.TipoDado1 = "";
                // Rows 705 and 706 carry the same description and legal text and differ only in
                // sequence number and Numero. ValidateField checks only SequencialOcorrencia, so
                // identical text in two rows is allowed.
                sub42.TipoDado2 = "";
                sub42.TipoDado3 = "";
                lstCadastro.Add(sub42);

                GiaCodigosSubItem sub43 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 707
                sub43.SequencialOcorrencia = 707;
                sub43.Tipo = "N";
                sub43.SubTipo = 2;
                sub43.Numero = "00707";
                sub43.Descricao = "Recebimento de crédito acumulado de estabelecimento de empresa interdependente.";
                sub43.Legislacao = "Artigo 76, II do RICMS/00 e Artigo 9º da Portaria CAT-53/96";
                sub43.DataInicio = DataInicio;
                sub43.Ativo = "I";
                sub43.TipoDado1 = "";
                sub43.TipoDado2 = "";
                sub43.TipoDado3 = "";
                lstCadastro.Add(sub43);

                GiaCodigosSubItem sub44 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 708
                sub44.SequencialOcorrencia = 708;
                sub44.Tipo = "N";
                sub44.SubTipo = 2;
                sub44.Numero = "00708";
                sub44.Descricao = "Importação de bem ou mercadoria com direito a crédito de ICMS.";
                sub44.Legislacao = "Artigo 61, § 8º do RICMS/00";
                sub44.DataInicio = DataInicio;
                sub44.Ativo = "I";
                sub44.TipoDado1 = "";
                sub44.TipoDado2 = "";
                sub44.TipoDado3 = "";
                lstCadastro.Add(sub44);

                GiaCodigosSubItem sub45 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 709
                sub45.SequencialOcorrencia = 709;
                sub45.Tipo = "N";
                sub45.SubTipo = 2;
                sub45.Numero = "00709";
                sub45.Descricao = "Crédito outorgado sobre o imposto devido na prestaçãode serviço de transporte, exceto aéreo.";
                sub45.Legislacao = "Artigo 62 e Artigo 11, Anexo III do RICMS/00";
                sub45.DataInicio = DataInicio;
                sub45.Ativo = "I";
                sub45.TipoDado1 = "";
                sub45.TipoDado2 = "";
                sub45.TipoDado3 = "";
                lstCadastro.Add(sub45);

                GiaCodigosSubItem sub46 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 710
                sub46.SequencialOcorrencia = 710;
                sub46.Tipo = "N";
                sub46.SubTipo = 2;
                sub46.Numero = "00710";
                sub46.Descricao = "Imposto pago indevidamente, em virtude de erro de fato ocorrido na escrituração dos livros fiscais ou no preparo da guia de recolhimento";
                sub46.Legislacao = "Artigo 63, II do RICMS/00";
                sub46.DataInicio = DataInicio;
                sub46.Ativo = "I";
                sub46.TipoDado1 = "";
                sub46.TipoDado2 = "";
                sub46.TipoDado3 = "";
                lstCadastro.Add(sub46);

                GiaCodigosSubItem sub47 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 711
                sub47.SequencialOcorrencia = 711;
                sub47.Tipo = "N";
                sub47.SubTipo = 2;
                sub47.Numero = "00711";
                sub47.Descricao = "Imposto correspondente à diferença verificada entre a importância recolhida e a apurada decorrente do desenquadramento do regime de estimativa";
                sub47.Legislacao = "Artigo 63, III e Artigo 92, II, a do RICMS/00";
                sub47.DataInicio = DataInicio;
                sub47.Ativo = "I";
                sub47.TipoDado1 = "";
                sub47.TipoDado2 = "";
                sub47.TipoDado3 = "";
                lstCadastro.Add(sub47);

                GiaCodigosSubItem sub48 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 712
                sub48.SequencialOcorrencia = 712;
                sub48.Tipo = "N";
                sub48.SubTipo = 2;
                sub48.Numero = "00712";
                sub48.Descricao = "Imposto pago indevidamente, objeto de pedido administrativo de restituição quando a decisão não tiver sido proferida no prazo de 45 dias, contados da data do respectivo pedido.";
                sub48.Legislacao = "Artigo 63, V do RICMS/00";
                sub48.DataInicio = DataInicio;
                sub48.Ativo = "I";
                sub48.TipoDado1 = "";
                sub48.TipoDado2 = "";
                sub48.TipoDado3 = "";
                lstCadastro.Add(sub48);

                GiaCodigosSubItem sub49 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 713
                sub49.SequencialOcorrencia = 713;
                sub49.Tipo = "N";
                sub49.SubTipo = 2;
                sub49.Numero = "00713";
                sub49.Descricao = "Imposto pago indevidamente em razão de destaque a maior em documento fiscal, até o limite estabelecido pela Secretaria da Fazenda";
                sub49.Legislacao = "Artigo 63, VII do RICMS/00 e Portaria CAT-83/91";
                sub49.DataInicio = DataInicio;
                sub49.Ativo = "I";
                sub49.TipoDado1 = "";
                sub49.TipoDado2 = "";
                sub49.TipoDado3 = "";
                lstCadastro.Add(sub49);

                GiaCodigosSubItem sub50 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 714
                sub50.SequencialOcorrencia = 714;
                sub50.Tipo = "N";
                sub50.SubTipo = 2;
                sub50.Numero = "00714";
                sub50.Descricao = "Valor do imposto destacado na nota fiscal relativa à aquisição de bem, objeto de arrendamento mercantil pela empresaarrendadora, por ocasião da entrada no estabelecimento.";
                sub50.Legislacao = "Artigo 63, VIII do RICMS/00";
                sub50.DataInicio = DataInicio;
                sub50.Ativo = "I";
                sub50.TipoDado1 = "";
                sub50.TipoDado2 = "";
                sub50.TipoDado3 = "";
                lstCadastro.Add(sub50);

                GiaCodigosSubItem sub51 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 715
                sub51.SequencialOcorrencia = 715;
                sub51.Tipo = "N";
                sub51.SubTipo = 2;
                sub51.Numero = "00715";
                sub51.Descricao = "Recebimento de crédito transferido por produtor rural.";
                sub51.Legislacao = "Artigo 70, I e Artigo 8º das DDTT do RICMS/00 e Portaria CAT-28/91";
                sub51.DataInicio = DataInicio;
                sub51.Ativo = "I";
                sub51.TipoDado1 = "";
                sub51.TipoDado2 = "";
                sub51.TipoDado3 = "";
                lstCadastro.Add(sub51);

                GiaCodigosSubItem sub52 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 716
                sub52.SequencialOcorrencia = 716;
                sub52.Tipo = "N";
                sub52.SubTipo = 2;
                sub52.Numero = "00716";
                sub52.Descricao = "Imposto recolhido por guia de recolhimentos especiais nas saídas de álcool carburante e de produtos resultantes da industrialização do petróleo";
                sub52.Legislacao = "Artigo 115, § 6º do RICMS/00";
                sub52.DataInicio = DataInicio;
                sub52.Ativo = "I";
                sub52.TipoDado1 = "";
                sub52.TipoDado2 = "";
                sub52.TipoDado3 = "";
                lstCadastro.Add(sub52);

                GiaCodigosSubItem sub53 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 717
                sub53.SequencialOcorrencia = 717;
                sub53.Tipo = "N";
                sub53.SubTipo = 2;
                sub53.Numero = "00717";
                sub53.Descricao = "Imposto recolhido pelo destinatário por guia de recolhimentos especiais, relativo a serviço tomado ou mercadoria entrada no estabelecimento.";
                sub53.Legislacao = "Artigo 116, parágrafo único, 2, b do RICMS/00";
                sub53.DataInicio = DataInicio;
                sub53.Ativo = "I";
                sub53.TipoDado1 = "";
                sub53.TipoDado2 = "";
                sub53.TipoDado3 = "";
                lstCadastro.Add(sub53);

                GiaCodigosSubItem sub54 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 718
                sub54.SequencialOcorrencia = 718;
                sub54.Tipo = "N";
                sub54.SubTipo = 2;
                sub54.Numero = "00718";
                sub54.Descricao = "Entrada de mercadoria, oriunda de outro Estado, destinada a uso, consumo ou integração no ativo imobilizado, ou utilização de serviço iniciado noutro Estado -Diferencial de alíquota.";
                sub54.Legislacao = "Artigo 117, II do RICMS/00";
                sub54.DataInicio = DataInicio;
                sub54.Ativo = "I";
                sub54.TipoDado1 = "";
                sub54.TipoDado2 = "";
                sub54.TipoDado3 = "";
                lstCadastro.Add(sub54);

                GiaCodigosSubItem sub55 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 719
                sub55.SequencialOcorrencia = 719;
                sub55.Tipo = "N";
                sub55.SubTipo = 2;
                sub55.Numero = "00719";
                sub55.Descricao = "Ressarcimento de substituição tributária, por estabelecimento de contribuinte substituído.";
                sub55.Legislacao = "Artigos 269 e 270 do RICMS/00 e Artigo 7º, II da Portaria CAT-17/99";
                sub55.DataInicio = DataInicio;
                sub55.Ativo = "I";
                sub55.TipoDado1 = "";
                sub55.TipoDado2 = "";
                sub55.TipoDado3 = "";
                lstCadastro.Add(sub55);

                GiaCodigosSubItem sub56 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 720
                sub56.SequencialOcorrencia = 720;
                sub56.Tipo = "N";
                sub56.SubTipo = 2;
                sub56.Numero = "00720";
                sub56.Descricao = "Compensação de imposto pago na operação própria do substituto, por estabelecimento de contribuinte substituído, relativamente a operações com veículos.";
                sub56.Legislacao = "Artigos 269 e 270 do RICMS/00 e Artigo 7º, III da Portaria CAT-17/99";
                sub56.DataInicio = DataInicio;
                sub56.Ativo = "I";
                sub56.TipoDado1 = "";
                sub56.TipoDado2 = "";
                sub56.TipoDado3 = "";
                lstCadastro.Add(sub56);

                GiaCodigosSubItem sub57 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 721
                sub57.SequencialOcorrencia = 721;
                sub57.Tipo = "N";
                sub57.SubTipo = 2;
                sub57.Numero = "00721";
                sub57.Descricao = "Crédito relativo à operação própria do Substituto em operação interestadual promovida pelo contribuinte substituído.";
                sub57.Legislacao = "Artigo 271 do RICMS/00";
                sub57.DataInicio = DataInicio;
                sub57.Ativo = "I";
                sub57.TipoDado1 = "";
                sub57.TipoDado2 = "";
                sub57.TipoDado3 = "";
                lstCadastro.Add(sub57);

                GiaCodigosSubItem sub58 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 722
                sub58.SequencialOcorrencia = 722;
                sub58.Tipo = "N";
                sub58.SubTipo = 2;
                sub58.Numero = "00722";
                sub58.Descricao = "Imposto recolhido mediante guia de recolhimentos especiais nas operações com café cru.";
                sub58.Legislacao = "Artigo344, II do RICMS/00";
                sub58.DataInicio = DataInicio;
                sub58.Ativo = "I";
                sub58.TipoDado1 = "";
                sub58.TipoDado2 = "";
                sub58.TipoDado3 = "";
                lstCadastro.Add(sub58);

                GiaCodigosSubItem sub59 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 723
                sub59.SequencialOcorrencia = 723;
                sub59.Tipo = "N";
                sub59.SubTipo = 2;
                sub59.Numero = "00723";
                sub59.Descricao = "Imposto recolhido por guia de recolhimentos especiais pelo abate de gado.";
                sub59.Legislacao = "Artigo 367, § 2º e Artigo 381, I do RICMS/00";
                sub59.DataInicio = DataInicio;
                sub59.Ativo = "I";
                sub59.TipoDado1 = "";
                sub59.TipoDado2 = "";
                sub59.TipoDado3 = "";
                lstCadastro.Add(sub59);

                GiaCodigosSubItem sub60 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 724
                sub60.SequencialOcorrencia = 724;
                sub60.Tipo = "N";
                sub60.SubTipo = 2;
                sub60.Numero = "00724";
                sub60.Descricao = "Crédito outorgado – abate de bovinos e suínos.";
                sub60.Legislacao = "Artigo 372 do RICMS/00";
                sub60.DataInicio = DataInicio;
                sub60.Ativo = "I";
                sub60.TipoDado1 = "";
                sub60.TipoDado2 = "";
                sub60.TipoDado3 = "";
                lstCadastro.Add(sub60);

                GiaCodigosSubItem sub61 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 725
                sub61.SequencialOcorrencia = 725;
                sub61.Tipo = "N";
                sub61.SubTipo = 2;
                sub61.Numero = "00725";
                sub61.Descricao = "Imposto recolhido mediante guia de recolhimentos especiais nas operações com gado em pé.";
                sub61.Legislacao = "Artigo 380, II do RICMS/00";
                sub61.DataInicio = DataInicio;
                sub61.Ativo = "I";
                sub61.TipoDado1 = "";
                sub61.TipoDado2 = "";
                sub61.TipoDado3 = "";
                lstCadastro.Add(sub61);

                GiaCodigosSubItem sub62 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 726
                sub62.SequencialOcorrencia = 726;
                sub62.Tipo = "N";
                sub62.SubTipo = 2;
                sub62.Numero = "00726";
                sub62.Descricao = "Imposto relativo à entrada de gado em pé originário de outro Estado.";
                sub62.Legislacao = "Artigo 381, II do RICMS/00";
                sub62.DataInicio = DataInicio;
                sub62.Ativo = "I";
                sub62.TipoDado1 = "";
                sub62.TipoDado2 = "";
                sub62.TipoDado3 = "";
                lstCadastro.Add(sub62);

                GiaCodigosSubItem sub63 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 727
                sub63.SequencialOcorrencia = 727;
                sub63.Tipo = "N";
                sub63.SubTipo = 2;
                sub63.Numero = "00727";
                sub63.Descricao = "Recolhimento em outros Estados nas operações de vendas fora do estabelecimento.";
                sub63.Legislacao = "Artigo 434, § 4º, 5, b do RICMS/00";
                sub63.DataInicio = DataInicio;
                sub63.Ativo = "I";
                sub63.TipoDado1 = "";
                sub63.TipoDado2 = "";
                sub63.TipoDado3 = "";
                lstCadastro.Add(sub63);

                GiaCodigosSubItem sub64 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 728
                sub64.SequencialOcorrencia = 728;
                sub64.Tipo = "N";
                sub64.SubTipo = 2;
                sub64.Numero = "00728";
                sub64.Descricao = "Na desistência de ressarcimento por Nota Fiscal de Ressarcimento, Pedido de Ressarcimento ou Pedido de Liquidação de Débito Fiscal -Reincorporação do imposto.";
                sub64.Legislacao = "Artigo 7º, § 2º da Portaria CAT-17/99 ";
                sub64.Ativo = "I";
                lstCadastro.Add(sub64);

                // 729 onward resumes the full block shape, including the start date and the three
                // empty complementary-data strings.
                GiaCodigosSubItem sub65 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 729
                sub65.SequencialOcorrencia = 729;
                sub65.Tipo = "N";
                sub65.SubTipo = 2;
                sub65.Numero = "00729";
                sub65.Descricao = "Transferência de saldo devedor para estabelecimento centralizador";
                sub65.Legislacao = "Artigo 98, III do RICMS/00";
                sub65.DataInicio = DataInicio;
                sub65.Ativo = "I";
                sub65.TipoDado1 = "";
                sub65.TipoDado2 = "";
                sub65.TipoDado3 = "";
                lstCadastro.Add(sub65);

                GiaCodigosSubItem sub66 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 730
                sub66.SequencialOcorrencia = 730;
                sub66.Tipo = "N";
                sub66.SubTipo = 2;
                sub66.Numero = "00730";
                sub66.Descricao = "Recebimento de saldo credor – estabelecimento centralizador";
                sub66.Legislacao = "Artigo 99 do RICMS/00";
                sub66.DataInicio = DataInicio;
                sub66.Ativo = "I";
                sub66.TipoDado1 = "";
                sub66.TipoDado2 = "";
                sub66.TipoDado3 = "";
                lstCadastro.Add(sub66);

                GiaCodigosSubItem sub67 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 731
                sub67.SequencialOcorrencia = 731;
                sub67.Tipo = "N";
                sub67.SubTipo = 2;
                sub67.Numero = "00731";
                sub67.Descricao = "Crédito outorgado – abate de aves";
                sub67.Legislacao = "Artigo 363, § 2º do RICMS/00";
                sub67.DataInicio = DataInicio;
                sub67.Ativo = "I";
                sub67.TipoDado1 = "";
                sub67.TipoDado2 = "";
                sub67.TipoDado3 = "";
                lstCadastro.Add(sub67);

                GiaCodigosSubItem sub68 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 732
                sub68.SequencialOcorrencia = 732;
                sub68.Tipo = "N";
                sub68.SubTipo = 2;
                sub68.Numero = "00732";
                sub68.Descricao = "Crédito outorgado – outros produtos alimentícios";
                sub68.Legislacao = "Artigos 1º, 2º, 6º e 9º, exceto item XXIX do Artigo 9º, anexo III do RICMS/00";
                sub68.DataInicio = DataInicio;
                sub68.Ativo = "I";
                sub68.TipoDado1 = "";
                sub68.TipoDado2 = "";
                sub68.TipoDado3 = "";
                lstCadastro.Add(sub68);

                GiaCodigosSubItem sub69 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 733
                sub69.SequencialOcorrencia = 733;
                sub69.Tipo = "N";
                sub69.SubTipo = 2;
                sub69.Numero = "00733";
                sub69.Descricao = "Crédito outorgado – informática periférico";
                sub69.Legislacao = "Artigo 7º, Anexo III, itens I, II, V, VI, VII, XIV, XV, XVI, XVII e XVIII do RICMS/00";
                sub69.DataInicio = DataInicio;
                sub69.Ativo = "I";
                sub69.TipoDado1 = "";
                sub69.TipoDado2 = "";
                sub69.TipoDado3 = "";
                lstCadastro.Add(sub69);

                GiaCodigosSubItem sub70 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 734
                sub70.SequencialOcorrencia = 734;
                sub70.Tipo = "N";
                sub70.SubTipo = 2;
                sub70.Numero = "00734";
                sub70.Descricao = "Crédito outorgado – telefone celular";
                sub70.Legislacao = "Artigo 7º, Anexo III, itens III e IV do RICMS/00";
                sub70.DataInicio = DataInicio;
                sub70.Ativo = "I";
                sub70.TipoDado1 = "";
                sub70.TipoDado2 = "";
                sub70.TipoDado3 = "";
                lstCadastro.Add(sub70);

                GiaCodigosSubItem sub71 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 735
                sub71.SequencialOcorrencia = 735;
                sub71.Tipo = "N";
                sub71.SubTipo = 2;
                sub71.Numero = "00735";
                sub71.Descricao = "Crédito outorgado – unidade de processamento";
                sub71.Legislacao = "Artigo 7º, Anexo III, itens VIII, IX, XII e XIII do RICMS/00";
                sub71.DataInicio = DataInicio;
                sub71.Ativo = "I";
                sub71.TipoDado1 = "";
                sub71.TipoDado2 = "";
                sub71.TipoDado3 = "";
                lstCadastro.Add(sub71);

                GiaCodigosSubItem sub72 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 736
                sub72.SequencialOcorrencia = 736;
                sub72.Tipo = "N";
                sub72.SubTipo = 2;
                sub72.Numero = "00736";
                sub72.Descricao = "Crédito outorgado – informática outros";
                sub72.Legislacao = "Artigo 7º, Anexo III, itens X eXI do RICMS/00";
                sub72.DataInicio = DataInicio;
                sub72.Ativo = "I";
                sub72.TipoDado1 = "";
                sub72.TipoDado2 = "";
                sub72.TipoDado3 = "";
                lstCadastro.Add(sub72);

                GiaCodigosSubItem sub73 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 737
                sub73.SequencialOcorrencia = 737;
                sub73.Tipo = "N";
                sub73.SubTipo = 2;
                sub73.Numero = "00737";
                sub73.Descricao = "Crédito outorgado - leite esterilizado UHT (longa vida)";
                sub73.Legislacao = "Artigo 9º, Anexo III, item XXIX do RICMS/00";
                sub73.DataInicio = DataInicio;
                sub73.Ativo = "I";
                sub73.TipoDado1 = "";
                sub73.TipoDado2 = "";
                sub73.TipoDado3 = "";
                lstCadastro.Add(sub73);

                GiaCodigosSubItem sub74 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 738
                sub74.SequencialOcorrencia = 738;
                sub74.Tipo = "N";
                sub74.SubTipo = 2;
                sub74.Numero = "00738";
                sub74.Descricao = "Crédito outorgado – adesivo hidroxilado - garrafas PET";
                sub74.Legislacao = "Artigo 14, Anexo  III do RICMS/00";
                sub74.DataInicio = DataInicio;
                sub74.Ativo = "I";
                sub74.TipoDado1 = "";
                sub74.TipoDado2 = "";
                sub74.TipoDado3 = "";
                lstCadastro.Add(sub74);

                GiaCodigosSubItem sub75 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 739
                sub75.SequencialOcorrencia = 739;
                sub75.Tipo = "N";
                sub75.SubTipo = 2;
                sub75.Numero = "00739";
                sub75.Descricao = "Valor destinado ao Programa de Ação Cultural - PAC";
                sub75.Legislacao = "Artigo 20, Anexo  III do RICMS/00";
                sub75.DataInicio = DataInicio;
                sub75.Ativo = "I";
                sub75.TipoDado1 = "";
                sub75.TipoDado2 = "";
                sub75.TipoDado3 = "";
                lstCadastro.Add(sub75);

                GiaCodigosSubItem sub76 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 740
                sub76.SequencialOcorrencia = 740;
                sub76.Tipo = "N";
                sub76.SubTipo = 2;
                sub76.Numero = "00740";
                sub76.Descricao = "Recebimento de crédito acumulado mediante autorização eletrônica";
                sub76.Legislacao = "Artigo 76, II do RICMS/00";
                sub76.DataInicio = DataInicio;
                sub76.Ativo = "I";
                sub76.TipoDado1 = "";
                sub76.TipoDado2 = "";
                sub76.TipoDado3 = "";
                lstCadastro.Add(sub76);

                GiaCodigosSubItem sub77 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 741
                sub77.SequencialOcorrencia = 741;
                sub77.Tipo = "N";
                sub77.SubTipo = 2;
                sub77.Numero = "00741";
                sub77.Descricao = "Reincorporação de crédito acumulado mediante autorização eletrônica";
                sub77.Legislacao = "Artigo 80 do RICMS/00";
                sub77.DataInicio = DataInicio;
                sub77.Ativo = "I";
                sub77.TipoDado1 = "";
                sub77.TipoDado2 = "";
                sub77.TipoDado3 = "";
                lstCadastro.Add(sub77);

                GiaCodigosSubItem sub78 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 742
                sub78.SequencialOcorrencia = 742;
                sub78.Tipo = "N";
                sub78.SubTipo = 2;
                sub78.Numero = "00742";
                sub78.Descricao = "Valor destinado ao Programa de Incentivo ao Esporte - PIE";
                sub78.Legislacao = "Artigo 30, Anexo III do RICMS/00";
                sub78.DataInicio = DataInicio;
                sub78.Ativo = "I";
                sub78.TipoDado1 = "";
                sub78.TipoDado2 = "";
                sub78.TipoDado3 = "";
                lstCadastro.Add(sub78);

                GiaCodigosSubItem sub79 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 743
                sub79.SequencialOcorrencia = 743;
                sub79.Tipo = "N";
                sub79.SubTipo = 2;
                sub79.Numero = "00743";
                sub79.Descricao = "Recebimento de Crédito Acumulado – Protocolo ICM 12/84";
                sub79.Legislacao = "Protocolo ICM 12/84";
                sub79.DataInicio = DataInicio;
                sub79.Ativo = "I";
                sub79.TipoDado1 = "";
                sub79.TipoDado2 = "";
                sub79.TipoDado3 = "";
                lstCadastro.Add(sub79);

                GiaCodigosSubItem sub80 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 744
                sub80.SequencialOcorrencia = 744;
                sub80.Tipo = "N";
                sub80.SubTipo = 2;
                sub80.Numero = "00744";
                sub80.Descricao = "Recebimento de crédito de estabelecimento de Produtor Rural ou de estabelecimento de Cooperativas de Produtores Rurais mediante autorização eletrônica";
                sub80.Legislacao = "Artigo 70-A, inc. I do RICMS/00";
                sub80.DataInicio = DataInicio;
                sub80.Ativo = "I";
                sub80.TipoDado1 = "";
                sub80.TipoDado2 = "";
                sub80.TipoDado3 = "";
                lstCadastro.Add(sub80);

                GiaCodigosSubItem sub81 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 745
                sub81.SequencialOcorrencia = 745;
                sub81.Tipo = "N";
                sub81.SubTipo = 2;
                sub81.Numero = "00745";
                sub81.Descricao = "Incorporação de Crédito por estabelecimento de Cooperativas de Produtores Rurais medianteautorização eletrônica";
                sub81.Legislacao = "Artigo 70-F do RICMS/00";
                sub81.DataInicio = DataInicio;
                sub81.Ativo = "I";
                sub81.TipoDado1 = "";
                sub81.TipoDado2 = "";
                sub81.TipoDado3 = "";
                lstCadastro.Add(sub81);

                GiaCodigosSubItem sub82 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 746
                sub82.SequencialOcorrencia = 746;
                sub82.Tipo = "N";
                sub82.SubTipo = 2;
                sub82.Numero = "00746";
                sub82.Descricao = "Crédito oriundo de serviço de comunicação utilizado na prestação de serviço de mesma natureza a usuário localizado neste Estado, na hipótese de inexistência de estabelecimento do prestador no território paulista";
                sub82.Legislacao = "Artigo 2º, §4º do Anexo XVII do RICMS/00";
                sub82.DataInicio = DataInicio;
                sub82.Ativo = "I";
                sub82.TipoDado1 = "";
                sub82.TipoDado2 = "";
                sub82.TipoDado3 = "";
                lstCadastro.Add(sub82);

                GiaCodigosSubItem sub83 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 0747
                sub83.SequencialOcorrencia = 747;
                sub83.Tipo = "N";
                sub83.SubTipo = 2;
                sub83.Numero = "00747";
                sub83.Descricao = "Recebimento de Crédito Simples do ICMS, a que se refere o Decreto 56.133/2010.";
                sub83.Legislacao = "Artigo 70 do RICMS/00";
                sub83.DataInicio = DataInicio;
                sub83.Ativo = "I";
                sub83.TipoDado1 = "";
                sub83.TipoDado2 = "";
                sub83.TipoDado3 = "";
                lstCadastro.Add(sub83);

                // 799 closes the 7xx range. Its description string ends in a trailing space, which
                // is stored as part of the value.
                GiaCodigosSubItem sub84 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 799
                sub84.SequencialOcorrencia = 799;
                sub84.Tipo = "N";
                sub84.SubTipo = 2;
                sub84.Numero = "00799";
                sub84.Descricao = "OUTRAS HIPÓTESES - PREENCHIDA PELO CONTRIBUINTE ";
                sub84.Legislacao = "PREENCHIDA PELO CONTRIBUINTE";
                sub84.DataInicio = DataInicio;
                sub84.Ativo = "I";
                sub84.TipoDado1 = "";
                sub84.TipoDado2 = "";
                sub84.TipoDado3 = "";
                lstCadastro.Add(sub84);

                // Start of the 8xx range: 801 to 806 with no gaps, closed by 899.
                GiaCodigosSubItem sub85 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 801
                sub85.SequencialOcorrencia = 801;
                sub85.Tipo = "N";
                sub85.SubTipo = 2;
                sub85.Numero = "00801";
                sub85.Descricao = "Devolução de mercadoria oriunda de outro Estado, destinada a uso, consumo ou integração no ativo imobilizado, ou de utilização de serviço iniciado em outro Estado.";
                sub85.Legislacao = "Artigo 117, § 3º do RICMS/00";
                sub85.DataInicio = DataInicio;
                sub85.Ativo = "I";
                sub85.TipoDado1 = "";
                sub85.TipoDado2 = "";
                sub85.TipoDado3 = "";
                lstCadastro.Add(sub85);

                GiaCodigosSubItem sub86 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 802
                sub86.SequencialOcorrencia = 802;
                sub86.Tipo = "N";
                sub86.SubTipo = 2;
                sub86.Numero = "00802";
                sub86.Descricao = "Regularização de documentos fiscais em virtude de diferença no preço, em operação ou prestação, ou na quantidade de mercadoria, quando a regularização se efetuar após o período de apuração.";
                sub86.Legislacao = "Artigo 182, III, § 2º, 3 do RICMS/00";
                sub86.DataInicio = DataInicio;
                sub86.Ativo = "I";
                sub86.TipoDado1 = "";
                sub86.TipoDado2 = "";
                sub86.TipoDado3 = "";
                lstCadastro.Add(sub86);

                GiaCodigosSubItem sub87 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 803
                sub87.SequencialOcorrencia = 803;
                sub87.Tipo = "N";
                sub87.SubTipo = 2;
                sub87.Numero = "00803";
                sub87.Descricao = "Lançamento do imposto, não efetuado em época própria, em virtude de erro de cálculo ou de classificação fiscal, ou outro, quando a regularização se efetuar após o período de apuração.";
                sub87.Legislacao = "Artigo 182, IV, § 2º, 3 do RICMS/00";
                sub87.DataInicio = DataInicio;
                sub87.Ativo = "I";
                sub87.TipoDado1 = "";
                sub87.TipoDado2 = "";
                sub87.TipoDado3 = "";
                lstCadastro.Add(sub87);

                GiaCodigosSubItem sub88 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 804
                sub88.SequencialOcorrencia = 804;
                sub88.Tipo = "N";
                sub88.SubTipo = 2;
                sub88.Numero = "00804";
                sub88.Descricao = "Imposto relativo à operações realizadas pelo sujeito passivo por substituição fora do estabelecimento com mercadoria abrangida pela substituição tributária -Estorno do ICMS próprio no retorno -venda fora do estabelecimento.";
                sub88.Legislacao = "Artigo 284, III, c do RICMS/00";
                sub88.DataInicio = DataInicio;
                sub88.Ativo = "I";
                sub88.TipoDado1 = "";
                sub88.TipoDado2 = "";
                sub88.TipoDado3 = "";
                lstCadastro.Add(sub88);

                GiaCodigosSubItem sub89 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 805
                sub89.SequencialOcorrencia = 805;
                sub89.Tipo = "N";
                sub89.SubTipo = 2;
                sub89.Numero = "00805";
                sub89.Descricao = "Operações com café cru: imposto a ser recolhido em período posterior.";
                sub89.Legislacao = "Artigo 344, III do RICMS/00";
                sub89.DataInicio = DataInicio;
                sub89.Ativo = "I";
                sub89.TipoDado1 = "";
                sub89.TipoDado2 = "";
                sub89.TipoDado3 = "";
                lstCadastro.Add(sub89);

                GiaCodigosSubItem sub90 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 806
                sub90.SequencialOcorrencia = 806;
                sub90.Tipo = "N";
                sub90.SubTipo = 2;
                sub90.Numero = "00806";
                sub90.Descricao = "Imposto destacado em Nota Fiscal de remessa para venda fora do estabelecimento.";
                sub90.Legislacao = "Artigo 434, § 4º, 5, a do RICMS/00";
                sub90.DataInicio = DataInicio;
                sub90.Ativo = "I";
                sub90.TipoDado1 = "";
                sub90.TipoDado2 = "";
                sub90.TipoDado3 = "";
                lstCadastro.Add(sub90);

                // 899 closes the 8xx range with the same contributor placeholder in Legislacao
                // that 299 and 799 use.
                GiaCodigosSubItem sub91 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 899
                sub91.SequencialOcorrencia = 899;
                sub91.Tipo = "N";
                sub91.SubTipo = 2;
                sub91.Numero = "00899";
                sub91.Descricao = "OUTRAS HIPÓTESES -PREENCHIDA PELO CONTRIBUINTE";
                sub91.Legislacao = "PREENCHIDA PELO CONTRIBUINTE";
                sub91.DataInicio = DataInicio;
                sub91.Ativo = "I";
                sub91.TipoDado1 = "";
                sub91.TipoDado2 = "";
                sub91.TipoDado3 = "";
                lstCadastro.Add(sub91);

                // The only four-digit sequence number in the catalogue. 1499 is padded to "01499",
                // which is still five characters and fits the width given to m_Numero. Its
                // legal-basis text is the contributor placeholder, and its description ends in a
                // trailing space that is stored with the value.
                GiaCodigosSubItem sub92 = DBTaxOne.CreateObject<GiaCodigosSubItem>(); //Subitem 1499
                sub92.SequencialOcorrencia = 1499;
                sub92.Tipo = "N";
                sub92.SubTipo = 2;
                sub92.Numero = "01499";
                sub92.Descricao = "Deduções – RPA – ST – RES ";
                sub92.Legislacao = "PREENCHIDA PELO CONTRIBUINTE";
                sub92.DataInicio = DataInicio;
                sub92.Ativo = "I";
                sub92.TipoDado1 = "";
                sub92.TipoDado2 = "";
                sub92.TipoDado3 = "";
                lstCadastro.Add(sub92);

                // Persists the whole list in one call. The seeded sequence numbers are all
                // distinct from one another, so the list by itself cannot break ValidateField's
                // uniqueness rule. Any clash can only come from a non-deleted row already stored
                // with one of these numbers.
                SaveLines(lstCadastro);
            }
            catch (Exception ex)
            {
                // Throws a new plain Exception that carries only the message text. Callers
                // therefore see neither the original exception type nor its stack trace, and no
                // inner exception is attached.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Copy constructor: fills this instance from the given one through the base CopyBy method.
        /// It runs the base class's parameterless constructor instead of base(Definition.TableName,
        /// false), and it subscribes none of the three handlers. An instance made this way
        /// therefore does not run ValidateField or the seeding routine through this class's own
        /// subscriptions.
        /// </summary>
        public GiaCodigosSubItem(GiaCodigosSubItem giaCodigosSubItem)
        {
            CopyBy(giaCodigosSubItem);
        }

        /// <summary>
        /// Container for the table name passed to the base constructor. The struct exists only to
        /// group the static readonly string and is never instantiated in this class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "GiaCodigosSubItem";
        }

        /// <summary>
        /// Column names. Each value matches its member's spelling. These strings are the first
        /// argument to the TableAdapterField constructors and the filter key used by
        /// ValidateField's GetAll query, so renaming a column means changing the string here, in
        /// one place.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string SequencialOcorrencia = "SequencialOcorrencia";
            public static readonly string Tipo = "Tipo";
            public static readonly string SubTipo = "SubTipo";
            public static readonly string Numero = "Numero";
            public static readonly string Descricao = "Descricao";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string Legislacao = "Legislacao";
            /// <summary>
            /// The three TipoDado names are shared by the m_TipoDadoComplementar fields and by the
            /// TipoDado properties, which is how the two spellings meet.
            /// </summary>
            public static readonly string TipoDado1 = "TipoDado1";
            public static readonly string TipoDado2 = "TipoDado2";
            public static readonly string TipoDado3 = "TipoDado3";
            public static readonly string Ativo = "Ativo";
        }
        /// <summary>
        /// Labels passed as the second argument to each TableAdapterField. Several of them differ
        /// from their column name: Descricao is labelled "Ocorrência", Legislacao is labelled
        /// "FLegal", and ID is labelled "Nº". A label therefore cannot be assumed to match its
        /// column.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string SequencialOcorrencia = "Sequencial Ocorrência";
            public static readonly string Tipo = "Tipo";
            public static readonly string SubTipo = "Sub Tipo";
            public static readonly string Numero = "Número";
            public static readonly string Descricao = "Ocorrência";
            public static readonly string DataInicio = "Data início";
            public static readonly string DataFinal = "Data final";
            public static readonly string Legislacao = "FLegal";
            public static readonly string TipoDado1 = "Tipo Dado 1";
            public static readonly string TipoDado2 = "Tipo Dado 2";
            public static readonly string TipoDado3 = "Tipo Dado 3";
            public static readonly string Ativo = "Ativo";
        }

        /// <summary>
        /// Integer identity of the row, read from m_ID with GetInt32. ValidateField compares it
        /// with the IDs of other rows that share the same sequence number, so a row keeps passing
        /// validation on update only while its ID stays that of the stored row.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// Sequence number of the row. Assigning a new value changes the key that ValidateField
        /// looks up on the next add or update. The seeding routine sets it first in each block,
        /// before any other column.
        /// </summary>
        public int SequencialOcorrencia
        {
            get { return m_SequencialOcorrencia.GetInt32(); }
            set { m_SequencialOcorrencia.Value = value; }
        }

        /// <summary>
        /// One-character type code, read through GetString from a field created with width 1.
        /// </summary>
        public string Tipo
        {
            get { return m_Tipo.GetString(); }
            set { m_Tipo.Value = value; }
        }

        /// <summary>
        /// Integer sub-type, read through GetInt32. The seeding routine stores 2 in every row it
        /// builds.
        /// </summary>
        public int SubTipo
        {
            get { return m_SubTipo.GetInt32(); }
            set { m_SubTipo.Value = value; }
        }

        /// <summary>
        /// Five-character code. By the seed's convention it is the sequence number left-padded with
        /// zeros, for example "00215" for 215. Neither setter enforces this, so code that sets
        /// SequencialOcorrencia alone leaves Numero out of step.
        /// </summary>
        public string Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }

        /// <summary>
        /// Description text, backed by the field created with 1000.
        /// </summary>
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        /// <summary>
        /// Start-of-validity date read through GetDateTime. Inside the seeding method, the same
        /// name refers to a local variable rather than to this property.
        /// </summary>
        public DateTime DataInicio
        {
            get { return m_DataInicio.GetDateTime(); }
            set { m_DataInicio.Value = value; }
        }

        /// <summary>
        /// End-of-validity date, read through GetDateTime from m_DataFinal.
        /// </summary>
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        /// <summary>
        /// Legal-basis text, backed by the field created with 200.
        /// </summary>
        public string Legislacao
        {
            get { return m_Legislacao.GetString(); }
            set { m_Legislacao.Value = value; }
        }


        /// <summary>
        /// First complementary-data value. The property and its column are named TipoDado1, while
        /// its backing field is m_TipoDadoComplementar1.
        /// </summary>
        public string TipoDado1
        {
            get { return m_TipoDadoComplementar1.GetString(); }
            set { m_TipoDadoComplementar1.Value = value; }
        }

        /// <summary>
        /// Second complementary-data value, backed by m_TipoDadoComplementar2 under the column name
        /// TipoDado2.
        /// </summary>
        public string TipoDado2
        {
            get { return m_TipoDadoComplementar2.GetString(); }
            set { m_TipoDadoComplementar2.Value = value; }
        }

        /// <summary>
        /// Third complementary-data value, backed by m_TipoDadoComplementar3 under the column name
        /// TipoDado3.
        /// </summary>
        public string TipoDado3
        {
            get { return m_TipoDadoComplementar3.GetString(); }
            set { m_TipoDadoComplementar3.Value = value; }
        }

        /// <summary>
        /// One-letter flag, read through GetString from a field created with width 1. The seed
        /// writes the same letter to every row it builds.
        /// </summary>
        public string Ativo
        {
            get { return m_Ativo.GetString(); }
            set { m_Ativo.Value = value; }
        }
    }
}
