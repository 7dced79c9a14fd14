/*
 * Writes the DES Blumenau header line and then the lines of its child records. The record is built
 * with base identifier "1". Its four fields are filled from the store's Entidade: CNPJ and
 * municipal registration reduced to digits, and the IBGE municipality code. The note type comes
 * from TipoRegistro. The caller must set TipoRegistro before calling Append, because its value is
 * copied into the note-type field on every call. The child list given to the constructor is reused
 * by each Append, and the children are written in list order after the header.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DESBlumenauSC.Configuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DESBlumenauSC.Registros
{
    public class RegistroCabecalho : Registro
    {
        private readonly IDesScStore _desScStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        public string TipoRegistro { get; set; }

        #region Campos


        private readonly Alpha _cnpj = new Alpha("CPF/CNPJ do Prestador/Tomador", 14);

        private readonly Alpha _inscricaoMunicipal = new Alpha("Inscrição Municipal do Prestador/Tomador", 15);

        private readonly Alpha _tipoNota = new Alpha("Tipo da Nota", 1);

        private readonly Numerico _esMunicipo = new Numerico("Código do muncípio do Prestador conforme a tabela do IBGE", 7);

        #endregion

        public RegistroCabecalho(IDesScStore desScStore, List<IRegistroFilho> registrosFilhos) : base("1")
        {
            _desScStore = desScStore;
            _registrosFilhos = registrosFilhos;
            // Each child goes both into the inherited Registros collection and into
            // _registrosFilhos, and the Append loop below works only on _registrosFilhos.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            AddField(_cnpj);
            AddField(_inscricaoMunicipal);
            AddField(_tipoNota);
            AddField(_esMunicipo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The values are read from the store on each Append rather than in the constructor, so
            // every call writes the store's current Entidade.
            _cnpj.Value = _desScStore.Entidade.CNPJ.SomenteNumeros();
            _inscricaoMunicipal.Value = _desScStore.Entidade.IM.SomenteNumeros();
            _tipoNota.Value = TipoRegistro;
            _esMunicipo.Value = _desScStore.Entidade.MunicipioCodigoIBGE;
            // The header is written before the loop, so every child line follows it in the output.
            AppendLine(stringBuilder);

            foreach (var registroFilho in _registrosFilhos)
            {
                registroFilho.Append(stringBuilder);
            }
        }
    }
}
