/*
 * Writes the "0" header line for each establishment in the store, each followed by the detail
 * lines that the registered movement registers produce from that establishment's movements. The
 * constructor fixes the field order, sets the constant fields once and registers the movement
 * registers as children. Append resets the store's line counter to 1. Then, for every
 * establishment, it fills the header fields, writes the line, and hands each movement register the
 * movements whose Entidade matches the establishment's Codigo. The file sequence starts at 1 and
 * grows by one per establishment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesNovaLimaMg.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Registros.IssVersao102
{
    public class RegistroHeader : RegistroDesNovaLimaMg
    {
        private readonly IDesNovaLimaMgStore _desStore;
        private readonly List<IRegistroMovimentoDesNovaLimaMg> _registroMovimentos;

        private readonly NumericoDataDes _dataGeracaoArquivo = new NumericoDataDes("DataGeracaoArquivo", true, 8);
        private readonly AlphaDes _espaco = new AlphaDes("espaco", 1);
        private readonly AlphaDes _inscricaoMunicipal = new AlphaDes("InscricaoMunicipal", 10);
        private readonly NumericoDes _cnpjCpf = new NumericoDes("CnpjCpf", 14);
        private readonly AlphaDes _nomeRazaoSocial = new AlphaDes("NomeRazaoSocial", 58);
        private readonly NumericoDes _sequencialArquivo = new NumericoDes("SequencialArquivo", 5);
        private readonly AlphaDes _versao = new AlphaDes("Versao", 4);
        private readonly AlphaDes _producao = new AlphaDes("Producao", 1);
        private readonly AlphaDes _nomeSistema = new AlphaDes("NomeSistema", 20);
        private readonly AlphaDes _brancos = new AlphaDes("Brancos", 174);
        private readonly NumericoDes _sequencialRegistro = new NumericoDes("SequencialRegistro", 5);

        public RegistroHeader(IDesNovaLimaMgStore desStore, List<IRegistroMovimentoDesNovaLimaMg> registroMovimentos) : base("0")
        {
            _desStore = desStore;
            _registroMovimentos = registroMovimentos;

            AddFields();
            // Versao, NomeSistema and Brancos are set only here and never reassigned in Append, so
            // every header line repeats them.
            SetCamposFixos();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _brancos.Value = string.Empty;
            _versao.Value = "0202";
            _nomeSistema.Value = "ISSDigital";
        }

        private void AddFields()
        {
            AddField(_dataGeracaoArquivo);
            AddField(_espaco);
            AddField(_inscricaoMunicipal);
            AddField(_cnpjCpf);
            AddField(_nomeRazaoSocial);
            AddField(_sequencialArquivo);
            AddField(_versao);
            AddField(_producao);
            AddField(_nomeSistema);
            AddField(_brancos);
            AddField(_sequencialRegistro);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            List<Movimento> movimentos = _desStore.Movimentos;
            List<Estabelecimento> estabelecimetos = _desStore.Estabelecimentos;
            // Reset once per Append, not per establishment. The header writes the current value
            // without advancing it, while detail registers advance it before each of their lines.
            _desStore.NumeroDaLinha = 1;
            int SequencialArquivo = 1;
            foreach (Estabelecimento estabelecimento in estabelecimetos)
            {
                // Read again for each establishment, so headers written across a second boundary
                // can carry different times.
                _dataGeracaoArquivo.Value = DateTime.Now;
                _espaco.Value = " ";
                _inscricaoMunicipal.Value = estabelecimento.IM.SomenteNumeros();
                // Cnpj is used when non-empty; otherwise the digits of Cpf are used.
                _cnpjCpf.Value = (!string.IsNullOrEmpty(estabelecimento.Cnpj) ? estabelecimento.Cnpj.SomenteNumeros() : estabelecimento.Cpf.SomenteNumeros());
                _nomeRazaoSocial.Value = estabelecimento.Nome;
                _sequencialArquivo.Value = SequencialArquivo;
                // TipoDeclaracao 1 gives "P"; any other value gives "T".
                _producao.Value = (_desStore.TipoDeclaracao == 1 ? "P" : "T");
                _sequencialRegistro.Value = _desStore.NumeroDaLinha;

                this.AppendLine(stringBuilder);

                foreach (var registroMovimento in _registroMovimentos)
                {
                    // Contador is handed to each movement register and read back afterwards, so
                    // the count carries from one register to the next and across establishments.
                    registroMovimento.Contador = Contador;
                    // Only this establishment's movements are passed on; an establishment with no
                    // movements still gets its header line.
                    registroMovimento.Append(stringBuilder: stringBuilder, movimentos: movimentos.Where(c => c.Entidade == estabelecimento.Codigo).ToList());
                    Contador = registroMovimento.Contador;
                }
                SequencialArquivo++;
            }
        }
    }
}
