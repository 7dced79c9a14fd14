/*
 * Writes one K200 line per chart-of-accounts entry in the store, each followed directly by the
 * lines its child records produce for that entry. For each entry, Append copies its properties
 * into the six field objects and serialises them with AppendLine. It then hands the same entry to
 * every child as its parent key.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    public class RegistroK200: Registro, IRegistroFilho
    {
        #region Atributos
        private IContabilStore _contabilStore;
        /// <summary>
        /// Children are called in list order for every entry, so this order is the order of child
        /// lines under each K200 line.
        /// </summary>
        private readonly List<IRegistroFilho> _registroFilhos ;
        private readonly NumericoCodigoIdentificacao COD_NAT = new NumericoCodigoIdentificacao("COD_NAT",2,true);
        private readonly Alpha IND_CTA = new Alpha("IND_CTA", 1);
        private readonly Numerico NIVEL = new Numerico("NIVEL", 4, true);
        private readonly Alpha COD_CTA = new Alpha("COD_CTA",255);
        private readonly Alpha COD_CTA_SUP = new Alpha("COD_CTA_SUP",255);
        private readonly Alpha CTA = new Alpha("CTA", 255);
        #endregion

        #region Construtor
        public RegistroK200(IContabilStore contabilStore, List<IRegistroFilho> registroFilhos) : base("K200")
        {
            _contabilStore = contabilStore;
            _registroFilhos = registroFilhos;
            // Each child is also added to the base Registros collection, and the same instances
            // are the ones Append calls below.
            _registroFilhos.ForEach(c=> {Registros.Add(c);});
            AddFields();
        }
        #endregion

        #region Métodos privados
   
        /// <summary>
        /// Fields are registered in this sequence; reordering these calls changes the order in
        /// which the base record holds them.
        /// </summary>
        private void AddFields()
        {
            AddField(COD_NAT);
            AddField(IND_CTA);
            AddField(NIVEL);
            AddField(COD_CTA);
            AddField(COD_CTA_SUP);
            AddField(CTA);
        }
        #endregion

        #region Métodos Públicos
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var planoDeContaStore in _contabilStore.PlanosDeContasK200)
            {
                // The field objects are reused across iterations; every pass overwrites all six,
                // so no value carries over from the previous entry.
                COD_NAT.Value = planoDeContaStore.NaturazaDaConta;
                IND_CTA.Value = planoDeContaStore.TipoDaConta;
                NIVEL.Value = planoDeContaStore.NivelDaConta;
                COD_CTA.Value = planoDeContaStore.CodigoPlanoDeConta;
                COD_CTA_SUP.Value = planoDeContaStore.CodigoPlanoDeContaSup;
                CTA.Value = planoDeContaStore.Nome;
                AppendLine(stringBuilder);

                // Children run only after this entry's line is written, so their lines sit
                // directly beneath it.
                foreach (var registroFilho in _registroFilhos)
                {
                    registroFilho.Append(stringBuilder,planoDeContaStore);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
        #endregion
    }
}
