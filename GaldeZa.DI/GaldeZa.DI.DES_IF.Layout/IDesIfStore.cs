/*
 * Contract for the state behind a DESIF file: the layout name, entity, period, establishment,
 * loaded period data, and its 0430 and 0440 record lists. It also holds the module, the
 * declaration type and a running line number. LoadMovimento returns nothing, so whatever it loads
 * is read back only through these properties.
 */
namespace GaldeZa.DI.DES_IF.Layout
{
    #region :: Using ::

    using System;
    using System.Collections.Generic;
    using Sped.Models;

    #endregion

    #region :: Interfaces ::

    public interface IDesIfStore
    {
        #region :: Propriedades ::

        string Layout { get; set; }
        int EntidadeId { get; set; }
        int DesIf { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        DesIfPeriodo DesIfPeriodo { get; set; }
        List<DesIfRegistro0430> desIfRegistro0430 { get; set; }
        List<DesIfRegistro0440> desIfRegistro0440 { get; set; }
        DesIfModulodaDeclaracaoEnum ModuloDaDeclaracao { get; set; }
        DesIfTipoDeclaracaoEnum TipoDeclaracao { get; set; }
        bool SituacaoEspecial { get; set; }
        int NumeroDaLinha { get; set; }


        #endregion

        #region :: Métodos ::

        void LoadMovimento();
        #endregion
    }

    #endregion
}
