using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>
    /// Responsável por conter todos as propriedades do efdContrib que serão usadas durante a execução do sped.
    /// </summary>
    public static class ContribStoreExtensions
    {
        #region F100

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F100
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF100"/></returns>
        public static IEnumerable<PisCofinsF100> MovimentoRegistroF100(this IContribStore contribStore, int entidadeId)
        {
            // The filter is deferred, so records are read from F100Records each time the result is
            // enumerated, and changes made to the store before that are visible. It yields an
            // empty sequence, never null, when the entity has no records, and keeps duplicates and
            // source order.
            return contribStore.F100Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F100 - Demais Documentos
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF100(this IContribStore contribStore, int entidadeId)
        {
            // Stops at the first record of the entity and is false for an empty store. It must
            // stay in step with MovimentoRegistroF100, which uses the same entity filter, so a
            // true result always means that method yields at least one record.
            return contribStore.F100Records.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F120

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F120
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF120"/></returns>
        public static IEnumerable<PisCofinsF120> MovimentoRegistroF120(this IContribStore contribStore, int entidadeId)
        {
            // Unlike ExisteMovimentoF120, this ignores the incidence setting and returns every
            // F120 record of the entity.
            return contribStore.F120Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F120 - Encargos de Depreciação e Amortização
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF120(this IContribStore contribStore, int entidadeId)
        {
            // Records alone do not make F120 exist. The incidence setting must also be something
            // other than Cumulativo, so MovimentoRegistroF120 can return items while this returns
            // false. Because && short-circuits, PisCofinsSetting is only read when at least one
            // record matches the entity.
            return contribStore.F120Records.Where(c => c.EntidadeId == entidadeId).Any() && contribStore.PisCofinsSetting.IncidenciaTributariaEnum != GaldeZa.DI.PisCofins.Settings.IncidenciaTributariaEnum.Cumulativo;
        }

        #endregion

        #endregion

        #region F130

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F130
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF130"/></returns>
        public static IEnumerable<PisCofinsF130> MovimentoRegistroF130(this IContribStore contribStore, int entidadeId)
        {
            // Deferred filter over F130Records by EntidadeId. It is empty, not null, when nothing
            // matches.
            return contribStore.F130Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F130
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF130(this IContribStore contribStore, int entidadeId)
        {
            // Uses the same filter as MovimentoRegistroF130, so true means that method yields at
            // least one record.
            return contribStore.F130Records.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F150

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F150
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF150"/></returns>
        public static IEnumerable<PisCofinsF150> MovimentoRegistroF150(this IContribStore contribStore, int entidadeId)
        {
            // Deferred filter over F150Records by EntidadeId. It is empty, not null, when nothing
            // matches.
            return contribStore.F150Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F150 - Estoque de Abertura (EFDC)
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF150(this IContribStore contribStore, int entidadeId)
        {
             // Uses the same filter as MovimentoRegistroF150, so true means that method yields at
             // least one record.
             return contribStore.F150Records.Where(c => c.EntidadeId == entidadeId).Any(); 
        }

        #endregion

        #endregion

        #region F200

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F200
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF200"/></returns>
        public static IEnumerable<PisCofinsF200> MovimentoRegistroF200(this IContribStore contribStore, int entidadeId)
        {
            // Deferred filter over F200Records by EntidadeId. It is empty, not null, when nothing
            // matches.
            return contribStore.F200Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F200 - Destinação de Receitas na Venda (EFDC)
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF200(this IContribStore contribStore, int entidadeId)
        {
            // Uses the same filter as MovimentoRegistroF200, so true means that method yields at
            // least one record.
            return contribStore.F200Records.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F500

        #region RegrasMovimento

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F500
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF500(this IContribStore contribStore, int entidadeId)
        {
            // F500 is decided from MovimentoReceitaCaixa rather than an F500 record list. There is
            // no MovimentoRegistroF500 here, so changing this source does not affect any Movimento
            // method in this class.
            return contribStore.MovimentoReceitaCaixa.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F550

        #region RegrasMovimento

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F550
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF550(this IContribStore contribStore, int entidadeId)
        {
            // F550 is decided from MovimentosF550PorLCM rather than an F550 record list, and that
            // type keys the entity by Entidade, not EntidadeId. There is no matching
            // MovimentoRegistroF550 here to keep in step.
            return contribStore.MovimentosF550PorLCM.Where(c => c.Entidade == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F600

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F600
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF600"/></returns>
        public static IEnumerable<PisCofinsF600> MovimentoRegistroF600(this IContribStore contribStore, int entidadeId)
        {
            // Deferred filter over F600Records by EntidadeId. It is empty, not null, when nothing
            // matches.
            return contribStore.F600Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F600 - Retenção de Impostos, Contribuições e Prov. com Valor Adicionado (EFDC)
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF600(this IContribStore contribStore, int entidadeId)
        {
            // Uses the same filter as MovimentoRegistroF600, so true means that method yields at
            // least one record.
            return contribStore.F600Records.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F700

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F700
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF700"/></returns>
        public static IEnumerable<PisCofinsF700> MovimentoRegistroF700(this IContribStore contribStore, int entidadeId)
        {
            // Deferred filter over F700Records by EntidadeId. It is empty, not null, when nothing
            // matches.
            return contribStore.F700Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F700 - Deduções, Exclusões e Compensações da Cont. Apuração (EFDC)
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF700(this IContribStore contribStore, int entidadeId)
        {
            // Uses the same filter as MovimentoRegistroF700, so true means that method yields at
            // least one record.
            return contribStore.F700Records.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion

        #region F800

        #region RegrasMovimento

        /// <summary>
        /// Retorna o movimento da classe Registro F800
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>A coleção da classe <see cref="PisCofinsF800"/></returns>
        public static IEnumerable<PisCofinsF800> MovimentoRegistroF800(this IContribStore contribStore, int entidadeId)
        {
            // Deferred filter over F800Records by EntidadeId. It is empty, not null, when nothing
            // matches.
            return contribStore.F800Records.Where(c => c.EntidadeId == entidadeId);
        }

        /// <summary>
        /// Existe alguma informações que satisfazem a classe F800 - Evento de Incorporação, Fusão ou Cisão (EFDC)
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="entidadeId"></param>
        /// <returns>Retorna verdadeiro caso algum material atenda a condição para que seja escrito o registro.</returns>
        public static bool ExisteMovimentoF800(this IContribStore contribStore, int entidadeId)
        {
            // Uses the same filter as MovimentoRegistroF800, so true means that method yields at
            // least one record.
            return contribStore.F800Records.Where(c => c.EntidadeId == entidadeId).Any();
        }

        #endregion

        #endregion
    }
}
