/*
 * Maps rows of the AjusteApuracao table onto a TableAdapter and keeps a list of AjusteApuracaoUF
 * child rows tied to each record. The constructor subscribes four base-adapter events. Before an
 * add, the record is validated and its ID is checked against existing rows. After an add or
 * update, every child in the list is stamped with this ID and saved. After the table is created, a
 * fixed list of adjustment codes is written, each with a Grupo value matching an ID seeded by
 * AjusteApuracaoGrupo. Callers that edit children load them first with FillLines, because the add
 * and update handlers save whatever the list holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Each instance stands for one row. The class also serves as its own query helper: GetAll
    /// returns new instances filled from table rows, and the seed handler builds fresh instances
    /// through DBTaxOne.CreateObject.
    /// </summary>
    public class AjusteApuracao : TableAdapter
    {
        /// <summary>
        /// Column names passed to the TableAdapterField declarations below; keeping them here means
        /// a column rename touches only this struct.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
            public static readonly string Grupo = "Grupo";
            public static readonly string Sefaz = "Sefaz";
        }

        /// <summary>
        /// Passes the table name to the base adapter and subscribes the handlers that run around
        /// creation, insertion and update.
        /// </summary>
        public AjusteApuracao() : base("AjusteApuracao",false)
        {
            OnAfterCreate += AjusteApuracao_OnAfterCreate;
            OnBeforeAdd += AjusteApuracao_OnBeforeAdd;
            OnAfterAdd += AjusteApuracao_OnAfterAdd;
            OnAfterUpdate += AjusteApuracao_OnAfterUpdate;

            // The child list starts empty rather than null, so SaveLines can call ForEach on it
            // even when FillLines was never run.
            AjusteApuracaoUFCollection = new List<AjusteApuracaoUF>();
        }

        /// <summary>
        /// After an update, the log list is replaced before the children are saved, so entries from
        /// an earlier operation on this instance are not carried into LogCollection.
        /// </summary>
        private void AjusteApuracao_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            LogCollection = new List<Log>();
            SaveLines();
        }
        /// <summary>
        /// After a new row is added, its children are written. No log reset is needed here because
        /// OnBeforeAdd already replaced LogCollection through ValidField.
        /// </summary>
        private void AjusteApuracao_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        /// <summary>
        /// Only the key field passes a DbType and the extra constructor arguments. It is the column
        /// GetAll orders by and the one GetByKey fills before the lookup.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.String, 10, "", true, false);
        /// <summary>
        /// Descricao, Grupo and Sefaz are given sizes 255, 2 and 10. Every seeded Grupo is a single
        /// character and every seeded Sefaz is at most three characters.
        /// </summary>
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 255);
        private readonly TableAdapterField m_Grupo = new TableAdapterField(FieldsName.Grupo, null,  2);
        private readonly TableAdapterField m_Sefaz = new TableAdapterField(FieldsName.Sefaz, null, 10);

        /// <summary>
        /// Runs before a new row is stored. ValidField throws on the first blank required field,
        /// then the ID is looked up on a separate instance so that loading an existing row does not
        /// overwrite the values about to be added.
        /// </summary>
        private void AjusteApuracao_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();

            var apuracaoAjuste = DBTaxOne.CreateObject<AjusteApuracao>();
            // GetByKey returns true when a row with this ID exists, and the message then quotes
            // that row's description. For example, adding ID "000" again after seeding reports
            // "Débito: saídas internas".
            if (apuracaoAjuste.GetByKey(ID))
                throw new Exception("O Código informado já existe para outro registro de descrição: " + apuracaoAjuste.Descricao);
        }

        /// <summary>
        /// Replaces AjusteApuracaoUFCollection with the child rows whose parent is the current ID,
        /// so ID must be set or loaded first. Any children already held in the list are dropped
        /// from this property.
        /// </summary>
        public void FillLines()
        {
            var apuracaoAjusteUF = DBTaxOne.CreateObject<AjusteApuracaoUF>();
            AjusteApuracaoUFCollection = apuracaoAjusteUF.GetByAjusteApuracao(ID);
        }

        /// <summary>
        /// Seeds the table when the base adapter raises OnAfterCreate. Each entry is filled with
        /// ID, description, Grupo and Sefaz, and the whole list goes to the inherited SaveLines
        /// overload in a single call at the end.
        /// </summary>
        private void AjusteApuracao_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            var data = new List<AjusteApuracao>();
            var obj = DBTaxOne.CreateObject<AjusteApuracao>();
            #region GRUPO 0 ******************************
            // Group 0 holds the debit codes from 000 to 199; AjusteApuracaoGrupo seeds ID 0 as
            // "Outros de Débitos".
            obj.ID = "000";
            obj.Descricao = "Débito: saídas internas";
            obj.Grupo = "0";
            obj.Sefaz = "000";
            data.Add(obj);

            // Each block calls CreateObject again before setting values because data keeps a
            // reference to the previous object; assigning to obj without recreating it would
            // change the row already added.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "001";
            obj.Descricao = "Débito: saídas interestaduais";
            obj.Grupo = "0";
            obj.Sefaz = "001";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "002";
            obj.Descricao = "Débito: saídas internas com ICMS da substituição tributária";
            obj.Grupo = "0";
            obj.Sefaz = "002";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "003";
            obj.Descricao = "Débito: saídas interestaduais com ICMS da substituição tributária";
            obj.Grupo = "0";
            obj.Sefaz = "003";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "100";
            obj.Descricao = "Outro débito: diferencial de alíquotas";
            obj.Grupo = "0";
            obj.Sefaz = "100";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "101";
            obj.Descricao = "Outro débito: transferência de crédito";
            obj.Grupo = "0";
            obj.Sefaz = "101";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "102";
            obj.Descricao = "Outro débito: pagamento de débito próprio";
            obj.Grupo = "0";
            obj.Sefaz = "102";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "103";
            obj.Descricao = "Outro débito: pagamento de débito de terceiro";
            obj.Grupo = "0";
            obj.ID = "103";
            obj.Sefaz = "";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "104";
            obj.Descricao = "Outro débito: compensação de débito";
            obj.Grupo = "0";
            obj.Sefaz = "104";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "105";
            obj.Descricao = "Outro débito: imputação de crédito";
            obj.Grupo = "0";
            obj.Sefaz = "105";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "106";
            obj.Descricao = "Outro débito: transferência de saldo credor para estabelecimento com inscrição centralizadora";
            obj.Grupo = "0";
            obj.Sefaz = "106";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "107";
            obj.Descricao = "Outro débito: transferência de saldo devedor de estabelecimento com inscrição centralizada";
            obj.Grupo = "0";
            obj.Sefaz = "107";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "108";
            obj.Descricao = "Outro débito: diferimento do ICMS";
            obj.Grupo = "0";
            obj.Sefaz = "108";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "109";
            obj.Descricao = "Outro débito: diferimento do ICMS da importação";
            obj.Grupo = "0";
            obj.Sefaz = "109";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "110";
            obj.Descricao = "Outro débito: microempresas";
            obj.Grupo = "0";
            obj.Sefaz = "110";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "111";
            obj.Descricao = "Outro débito: ICMS resultante da alíquota adicional dos itens incluídos no Fundo de Combate à Pobreza";
            obj.Grupo = "0";
            obj.Sefaz = "111";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "112";
            obj.Descricao = "Outro débito: diferencial do gatilho da substituição tributária regulada por pauta fiscal";
            obj.Grupo = "0";
            obj.Sefaz = "112";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "199";
            obj.Descricao = "Outros débitos";
            obj.Grupo = "0";
            obj.Sefaz = "199";
            data.Add(obj);
            #endregion
            #region GRUPO 1 ******************************
            // Group 1 holds the credit-reversal codes in the 200 range, ending with the catch-all
            // code 299.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "200";
            obj.Descricao = "Estorno de crédito: entradas internas";
            obj.Grupo = "1";
            obj.Sefaz = "200";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "201";
            obj.Descricao = "Estorno de crédito: entradas interestaduais";
            obj.Grupo = "1";
            obj.Sefaz = "201";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "202";
            obj.Descricao = "Estorno de crédito: entradas internas com ICMS da substituição tributária";
            obj.Grupo = "1";
            obj.Sefaz = "202";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "203";
            obj.Descricao = "Estorno de crédito: entradas interestaduais com ICMS da substituição tributária";
            obj.Grupo = "1";
            obj.Sefaz = "203";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "204";
            obj.Descricao = "Estorno de crédito: entradas do exterior";
            obj.Grupo = "1";
            obj.Sefaz = "204";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "205";
            obj.Descricao = "Estorno de crédito: complemento relativo à diferença do ICMS da substituição tributária calculado a menor";
            obj.Grupo = "1";
            obj.Sefaz = "205";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "206";
            obj.Descricao = "Estorno de crédito: complemento do diferencial de alíquotas do ICMS relativo a aquisições para o ativo fixo";
            obj.Grupo = "1";
            obj.Sefaz = "206";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "207";
            obj.Descricao = "Estorno de crédito: complemento do diferencial de alíquotas do ICMS relativo a aquisições para uso e/ou consumo";
            obj.Grupo = "1";
            obj.Sefaz = "207";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "208";
            obj.Descricao = "Estorno de crédito: complemento do diferencial de alíquotas do ICMS relativo a outras situações";
            obj.Grupo = "1";
            obj.Sefaz = "208";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "209";
            obj.Descricao = "Estorno de crédito: complemento relativo a antecipação tributária";
            obj.Grupo = "1";
            obj.Sefaz = "209";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "210";
            obj.Descricao = "Estorno de crédito: complemento relativo a programa de benefício fiscal";
            obj.Grupo = "1";
            obj.Sefaz = "210";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "220";
            obj.Descricao = "Estorno de crédito: mercadorias não-tributadas";
            obj.Grupo = "1";
            obj.Sefaz = "220";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "221";
            obj.Descricao = "Estorno de crédito: mercadorias para uso/consumo";
            obj.Grupo = "1";
            obj.Sefaz = "221";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "222";
            obj.Descricao = "Estorno de crédito: bens do ativo fixo";
            obj.Grupo = "1";
            obj.Sefaz = "222";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "223";
            obj.Descricao = "Estorno de crédito: mercadorias deterioradas";
            obj.Grupo = "1";
            obj.Sefaz = "223";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "224";
            obj.Descricao = "Estorno de crédito: transferência de saldo credor específico decorrente de programa de benefício fiscal";
            obj.Grupo = "1";
            obj.Sefaz = "224";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "225";
            obj.Descricao = "Estorno de crédito: mercadorias p/ Suframa";
            obj.Grupo = "1";
            obj.Sefaz = "225";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "299";
            obj.Descricao = "Outros estornos de créditos";
            obj.Grupo = "1";
            obj.Sefaz = "299";
            data.Add(obj);
            #endregion
            #region GRUPO 2 ******************************
            // Group 2 starts with the credit codes 300 to 310 and 399, then continues with the 400
            // range below.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "300";
            obj.Descricao = "Crédito: entradas internas";
            obj.Grupo = "2";
            obj.Sefaz = "300";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "301";
            obj.Descricao = "Crédito: entradas interestaduais";
            obj.Grupo = "2";
            obj.Sefaz = "301";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "302";
            obj.Descricao = "Crédito: entradas internas com ICMS da substituição tributária";
            obj.Grupo = "2";
            obj.Sefaz = "302";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "303";
            obj.Descricao = "Crédito: entradas interestaduais com ICMS da substituição tributária";
            obj.Grupo = "2";
            obj.Sefaz = "303";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "304";
            obj.Descricao = "Crédito: entradas do exterior";
            obj.Grupo = "2";
            obj.Sefaz = "304";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "305";
            obj.Descricao = "Crédito: complemento relativo à diferença do ICMS da substituição tributária calculado a menor";
            obj.Grupo = "2";
            obj.Sefaz = "305";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "306";
            obj.Descricao = "Crédito: complemento do diferencial de alíquotas do ICMS relativo a aquisições para o ativo fixo";
            obj.Grupo = "2";
            obj.Sefaz = "306";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "307";
            obj.Descricao = "Crédito: complemento do diferencial de alíquotas do ICMS relativo a aquisições para uso e/ou consumo";
            obj.Grupo = "2";
            obj.Sefaz = "307";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "308";
            obj.Descricao = "Crédito: complemento do diferencial de alíquotas do ICMS relativo a outras situações";
            obj.Grupo = "2";
            obj.Sefaz = "308";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "309";
            obj.Descricao = "Crédito: complemento relativo a antecipação tributária";
            obj.Grupo = "2";
            obj.Sefaz = "309";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "310";
            obj.Descricao = "Crédito: complemento relativo a programa de benefício fiscal";
            obj.Grupo = "2";
            obj.Sefaz = "310";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "399";
            obj.Descricao = "Crédito: saldo credor de período anterior";
            obj.Grupo = "2";
            obj.Sefaz = "399";
            data.Add(obj);


            // The 400-range codes carry Grupo 2, apart from codes 424 and 425 further down.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "400";
            obj.Descricao = "Outro crédito: bens do ativo fixo";
            obj.Grupo = "2";
            obj.Sefaz = "400";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "401";
            obj.Descricao = "Outro crédito: substituição tributária pelo frete pago a autônomo em operação de entrada";
            obj.Grupo = "2";
            obj.Sefaz = "401";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "402";
            obj.Descricao = "Outro crédito: entradas internas com ICMS da substituição tributária";
            obj.Grupo = "2";
            obj.Sefaz = "402";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "403";
            obj.Descricao = "Outro crédito: entradas interestaduais com ICMS da substituição tributária";
            obj.Grupo = "2";
            obj.Sefaz = "403";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "404";
            obj.Descricao = "Outro crédito: ressarcimento de valor de ICMS da substituição tributária";
            obj.Grupo = "2";
            obj.Sefaz = "404";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "405";
            obj.Descricao = "Outro crédito: complemento relativo à diferença do ICMS da substituição tributária calculado a menor";
            obj.Grupo = "2";
            obj.Sefaz = "405";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "406";
            obj.Descricao = "Outro crédito: complemento do diferencial de alíquotas do ICMS relativo a aquisições para o ativo fixo";
            obj.Grupo = "2";
            obj.Sefaz = "406";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "407";
            obj.Descricao = "Outro crédito: complemento do diferencial de alíquotas do ICMS relativo a aquisições para uso e/ou consumo";
            obj.Grupo = "2";
            obj.Sefaz = "407";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "408";
            obj.Descricao = "Outro crédito: complemento do diferencial de alíquotas do ICMS relativo a outras situações";
            obj.Grupo = "2";
            obj.Sefaz = "408";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "409";
            obj.Descricao = "Outro crédito: complemento relativo a antecipação tributária";
            obj.Grupo = "2";
            obj.Sefaz = "409";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "410";
            obj.Descricao = "Outro crédito: complemento relativo a programa de benefício fiscal";
            obj.Grupo = "2";
            obj.Sefaz = "410";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "420";
            obj.Descricao = "Outro crédito: recuperação de crédito";
            obj.Grupo = "2";
            obj.Sefaz = "420";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "421";
            obj.Descricao = "Outro crédito: restituição do indébito";
            obj.Grupo = "2";
            obj.Sefaz = "421";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "422";
            obj.Descricao = "Outro crédito: incentivo fiscal";
            obj.Grupo = "2";
            obj.Sefaz = "422";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "423";
            obj.Descricao = "Outro crédito: crédito presumido/outorgado";
            obj.Grupo = "2";
            obj.Sefaz = "423";
            data.Add(obj);

            // Codes 424 and 425 carry Grupo 5, the ID that AjusteApuracaoGrupo seeds as "Débitos
            // Especiais". Their descriptions match codes 108 and 109 in group 0, but they remain
            // separate rows because their IDs differ.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "424";
            obj.Descricao = "Outro débito: diferimento do ICMS";
            obj.Grupo = "5";
            obj.Sefaz = "424";
            data.Add(obj);
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "425";
            obj.Descricao = "Outro débito: diferimento do ICMS da importação";
            obj.Grupo = "5";
            obj.Sefaz = "425";
            data.Add(obj);


            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "426";
            obj.Descricao = "Outro crédito: manutenção do crédito";
            obj.Grupo = "2";
            obj.Sefaz = "426";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "427";
            obj.Descricao = "Outro crédito: imputação de créditos";
            obj.Grupo = "2";
            obj.Sefaz = "427";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "428";
            obj.Descricao = "Outro crédito: transferência de créditos";
            obj.Grupo = "2";
            obj.Sefaz = "428";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "429";
            obj.Descricao = "Outro crédito: transferência de saldo credor de estabelecimento com inscrição centralizada";
            obj.Grupo = "2";
            obj.Sefaz = "429";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "430";
            obj.Descricao = "Outro crédito: transferência de saldo devedor para estabelecimento com inscrição centralizadora";
            obj.Grupo = "2";
            obj.Sefaz = "430";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "431";
            obj.Descricao = "Outro crédito: transferência de saldo credor específico decorrente de programa de benefício fiscal";
            obj.Grupo = "2";
            obj.Sefaz = "431";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "432";
            obj.Descricao = "Outro crédito: utilização de crédito acumulado";
            obj.Grupo = "2";
            obj.Sefaz = "432";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "433";
            obj.Descricao = "Outro crédito: débito não-pago no vencimento";
            obj.Grupo = "2";
            obj.Sefaz = "433";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "434";
            obj.Descricao = "Outro crédito: mercadorias para a Suframa";
            obj.Grupo = "2";
            obj.Sefaz = "434";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "435";
            obj.Descricao = "Outro crédito: auto de infração";
            obj.Grupo = "2";
            obj.Sefaz = "435";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "499";
            obj.Descricao = "Outros créditos";
            obj.Grupo = "2";
            obj.Sefaz = "499";
            data.Add(obj);
            #endregion
            #region GRUPO 3 ******************************
            // Group 3 holds the debit-reversal codes 500 to 504 and the catch-all code 599.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "500";
            obj.Descricao = "Estorno de débito: saídas internas";
            obj.Grupo = "3";
            obj.Sefaz = "500";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "501";
            obj.Descricao = "Estorno de débito: saídas interestaduais";
            obj.Grupo = "3";
            obj.Sefaz = "501";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "502";
            obj.Descricao = "Estorno de débito: saídas internas com ICMS da substituição tributária";
            obj.Grupo = "3";
            obj.Sefaz = "502";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "503";
            obj.Descricao = "Estorno de débito: saídas interestaduais com ICMS da substituição tributária";
            obj.Grupo = "3";
            obj.Sefaz = "503";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "504";
            obj.Descricao = "Estorno de débito: devolução de mercadorias";
            obj.Grupo = "3";
            obj.Sefaz = "504";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "599";
            obj.Descricao = "Outros estornos de débitos";
            obj.Grupo = "3";
            obj.Sefaz = "599";
            data.Add(obj);
            #endregion
            #region GRUPO 4 ******************************
            // Group 4 holds the deduction codes 600, 601 and 699. No seeded code here uses Grupo
            // 9, although AjusteApuracaoGrupo seeds that ID too.
            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "600";
            obj.Descricao = "Dedução: programa de incentivo à cultura";
            obj.Grupo = "4";
            obj.Sefaz = "600";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "601";
            obj.Descricao = "Dedução: programa de benefício fiscal";
            obj.Grupo = "4";
            obj.Sefaz = "601";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracao>();
            obj.ID = "699";
            obj.Descricao = "Outras deduções";
            obj.Grupo = "4";
            obj.Sefaz = "699";
            data.Add(obj);
            #endregion
            // The list-taking SaveLines overload comes from the base adapter; the parameterless
            // SaveLines below makes the same call with the child list.
            SaveLines(data);
        }
        /// <summary>
        /// Each property reads through GetString on its TableAdapterField and writes to its Value,
        /// so the field objects hold the row's state and the properties add no conversion of their
        /// own.
        /// </summary>
        public string ID
        {
            get
            {
                return m_ID.GetString();
            }
            set
            {
                m_ID.Value = value;
            }
        }

        /// <summary>
        /// Descricao is also quoted in the duplicate-ID error raised by OnBeforeAdd.
        /// </summary>
        public string Descricao
        {
            get
            {
                return m_Descricao.GetString();
            }
            set
            {
                m_Descricao.Value = value;
            }
        }

        /// <summary>
        /// Grupo holds a group ID as text, such as "2", and ValidField rejects it when empty.
        /// </summary>
        public string Grupo
        {
            get
            {
                return m_Grupo.GetString();
            }
            set
            {
                m_Grupo.Value = value;
            }
        }

        /// <summary>
        /// Sefaz is not checked by ValidField.
        /// </summary>
        public string Sefaz
        {
            get
            {
                return m_Sefaz.GetString();
            }
            set
            {
                m_Sefaz.Value = value;
            }
        }

        /// <summary>
        /// Throws rather than logging. The checks run in the order ID, Descricao, Grupo, and the
        /// first blank one stops the add with its own message. LogCollection is replaced at the
        /// start, so the returned count reflects only this call.
        /// </summary>
        private bool ValidField()
        {
            LogCollection = new List<Log>();

            if (string.IsNullOrEmpty(ID))
                throw new Exception("O campo [Código] não pode ficar em branco");

            if (string.IsNullOrEmpty(Descricao))
                throw new Exception("O campo [Descrição] não pode ficar em branco");

            if (string.IsNullOrEmpty(Grupo))
                throw new Exception("O campo [Grupo] não pode ficar em branco");

            //se não retornar nenhuma mensagem na lista de log, tudo ocorreu ok.
            return LogCollection.Count == 0;
        }

        /// <summary>
        /// Sets the key on this instance before calling the base lookup, which takes no argument,
        /// and passes its bool result through unchanged. The instance is changed either way, so a
        /// lookup that must not disturb a record in progress uses a separate object, as OnBeforeAdd
        /// does.
        /// </summary>
        public bool GetByKey(string pID)
        {
            ID = pID;
            return GetByKey();
        }

        /// <summary>
        /// Child rows for this record. The list is created empty in the constructor, replaced by
        /// FillLines and written by SaveLines.
        /// </summary>
        public List<AjusteApuracaoUF> AjusteApuracaoUFCollection { get; set; }

        /// <summary>
        /// Copies this record's ID into every child's AjusteApuracaoID before saving, so children
        /// placed in the list with no parent key, or a different one, end up linked to this record.
        /// With an empty list, nothing is stamped and the empty list is still passed on.
        /// </summary>
        public void SaveLines()
        {
            AjusteApuracaoUFCollection.ForEach(c => { c.AjusteApuracaoID = ID; });

            SaveLines(AjusteApuracaoUFCollection);
        }

        /// <summary>
        /// Adds no filter and orders by ID, returning new instances built from the result rows by
        /// FillCollection. IDs are text, so three-digit codes like the seeded ones come back in
        /// numeric order, while a shorter code such as "20" would sort after "199".
        /// </summary>
        public List<AjusteApuracao> GetAll()
        {
            var qry = new TableQuery(this, false);
            qry.OrderBy.Add(new OrderBy(new QueryParam(m_ID)));

            return FillCollection<AjusteApuracao>(GetData(qry).Rows);
        }
    }
}
