using System.Collections.Generic;
using GaldeZa.DI.Metodo;
using GaldeZa.DI.PisCofins.Metodo;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    /// <summary>
    /// Register 1200 carries the establishment records given at construction as its children.
    /// </summary>
    public class Registro1200 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;

        #region Campos

        /// <summary>
        /// This is a period field of year and month, not a full date.
        /// </summary>
        private readonly NumericoPeriodo _periodoApuracaoExtemporanea = new NumericoPeriodo
        (
            name: "PER_APUR_ANT",
            isMandatory: true
        );

        private readonly Alpha _naturezaContribARecolher = new Alpha
        (
            name: "NAT_CONT_REC",
            length: 2,
            isMandatory: false,
            isFixed: true
            
        );

        private readonly Numerico _valorContribApurada = new Numerico
        (
            name: "VL_CONT_APUR",
            length: 19,
            isMandatory: true,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _valorCreditoPisADescontar = new Numerico
        (
            name: "VL_CRED_PIS_DESC",
            length: 19,
            isMandatory: true,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _valorContribDevida = new Numerico
        (
            name: "VL_CONT_DEV",
            length: 19,
            isMandatory: true,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _valorOutrasDeducoes = new Numerico
        (
            name: "VL_OUT_DED",
            length: 19,
            isMandatory: true,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _valorContribAPagar = new Numerico
        (
            name: "VL_CONT_EXT",
            length: 19,
            isMandatory: true,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _valorMulta = new Numerico
        (
            name: "VL_MUL",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );
        private readonly Numerico _valorJuros = new Numerico
        (
            name: "VL_JUR",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly NumericoData _dataRecolhimento = new NumericoData
        (
            name: "DT_RECOL",
            isMandatory: false
        );

        #endregion

        /// <summary>
        /// registroEstabelecimentos must not be null, because ForEach is called on it directly.
        /// Items added to the list later reach _registroEstabelecimentos but not Registros.
        /// </summary>
        public Registro1200(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos)
            : base(registroTipo: "1200")
        {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;

            // Children are added in list order, and that is the order they hold in Registros.
            registroEstabelecimentos.ForEach(c =>
            {
                Registros.Add(c);
            });

            AddiFields();
        }

        /// <summary>
        /// PER_APUR_ANT and the apurada, crédito, devida, deduções and VL_CONT_EXT values are
        /// mandatory. NAT_CONT_REC, VL_MUL, VL_JUR and DT_RECOL are optional.
        /// </summary>
        private void AddiFields()
        {
            // Informa o período de Apuração anterior da contribuição a recolher/pagar: formato-aaaamm
            this.AddField(_periodoApuracaoExtemporanea);
            // Informa a natureza da Contribuição a Recolher/Pagar, correspondente aos valores informados neste registro.
            this.AddField(_naturezaContribARecolher);
            // Informa o valor da contribuição apurada calculada a partir das informações prestadas (vlr_credito).
            this.AddField(_valorContribApurada);
            // Informa o valor total do credito de PIS/PASEP a ser descontado.
            this.AddField(_valorCreditoPisADescontar);
            // Informa o valor da contribuição a recolher (vlr_apurado status 0 ou vlr_docto com status 0) obtido a partir da seguinte fórmula: (vlr_credito – vlr_retencao – vlr_ajuste).
            this.AddField(_valorContribDevida);
            // Informa o valor a diminuir e/ou a compensar (exemplo: PERDCOMP CSLL), de períodos anteriores.
            this.AddField(_valorOutrasDeducoes);
            //Quando for permitido o preenchimento deste campo da soma do recolher ordinario, do extemporaneo e das outras deduções
            this.AddField(_valorContribAPagar);
            //Obs: Campo não será preenchido pelo Obberel.INV
            this.AddField(_valorMulta);
            //Obs: Campo não será preenchido pelo Obberel.INV
            this.AddField(_valorJuros);
            //Obs: Campo não será preenchido pelo Obberel.INV
            this.AddField(_dataRecolhimento);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
