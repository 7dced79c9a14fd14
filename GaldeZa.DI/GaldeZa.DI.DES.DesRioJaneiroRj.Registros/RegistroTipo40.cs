/*
 * Writes one type "40" line per grouped document for the Rio de Janeiro declaration. Append takes
 * the repository's movements and applies the SomenteEntradas and SomenteNaoCancelados filters. It
 * groups the rows by document key, then fills the field objects for each group from the
 * participant, the matched service item and sums over the group's rows before calling AppendLine.
 * The constructor creates and registers the field objects once through AddFields, so each line
 * overwrites the values of the previous one. Each group also advances the repository's shared
 * NumeroDaLinha counter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    public class RegistroTipo40 : RegistroDesRioJaneiroRj, IRegistroMovimentoDesRioJaneiroRj
    {
        /// <summary>
        /// Source of the movements, service items and shared line counter that Append reads.
        /// </summary>
        private readonly IDesRioJaneiroRjRepository _desRjRepository;

        private readonly NumericoDes _tipoNota = new NumericoDes("TipoNota", 2, true, true, 0);
        private readonly AlphaDes _serieDaNota = new AlphaDes("SerieDaNota", 5);
        private readonly NumericoDes _numerodaNota = new NumericoDes("NumerodaNota", 15, true, true, 0);
        private readonly NumericoDataAnoMesDia _datadeEmissaodoNota = new NumericoDataAnoMesDia("DatadeEmissaodoNota", true, 8);
        private readonly NumericoDes _statusDaNota = new NumericoDes("statusDaNota", 1, true, true, 0);
        private readonly AlphaDes _tipoCpfOuCnpj = new AlphaDes("TipoCpfOuCnpj", 1);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14);
        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 15, true, true, 0);
        private readonly NumericoDes _inscricaoEstadual = new NumericoDes("InscricaoEstadual", 15, true, true, 0);
        private readonly AlphaDes _nomeRazaoSocialPrestador = new AlphaDes("NomeRazaoSocialPrestador", 115);
        private readonly AlphaDes _tipoLogradouroPrestador = new AlphaDes("TipoLogradouroPrestador", 3);
        private readonly AlphaDes _LogradouroPrestador = new AlphaDes("LogradouroPrestador", 125);
        private readonly AlphaDes _numeroPrestador = new AlphaDes("NumeroPrestador", 10);
        private readonly AlphaDes _complementoPrestador = new AlphaDes("ComplementoPrestador", 60);
        private readonly AlphaDes _bairroPrestador = new AlphaDes("BairroPrestador", 72);
        private readonly AlphaDes _cidadePrestador = new AlphaDes("CidadePrestador", 50);
        private readonly AlphaDes _estadoPrestador = new AlphaDes("EstadoPrestador", 2);
        private readonly NumericoDes _cepPrestador = new NumericoDes("CepPrestador", 8, true, true, 0);
        private readonly AlphaDes _telefonePrestador = new AlphaDes("TelefonePrestador", 11);
        private readonly AlphaDes _emailPrestador = new AlphaDes("EmailPrestador", 80);
        private readonly NumericoDes _tipoTributacaoServicos = new NumericoDes("TipoTributacaoServicos", 2, true, true, 0);
        private readonly AlphaDes _reservado = new AlphaDes("Reservado", 54);
        private readonly NumericoDes _opcaoPeloSimples = new NumericoDes("OpcaoPeloSimples", 1, true, true, 0);
        private readonly AlphaDes _codigodoServicoFederal = new AlphaDes("CodigodoServicoFederal", 4);
        private readonly AlphaDes _reservado2 = new AlphaDes("Reservado2", 11);
        private readonly NumericoDes _codigodoBeneficio = new NumericoDes("CodigodoBeneficio", 3, true, true, 0);
        private readonly AlphaDes _codigodoServicoMunicipal = new AlphaDes("CodigodoServicoMunicipal", 6);
        private readonly NumericoDes _aliquota = new NumericoDes("Aliquota", 5, true, true, 2);
        private readonly NumericoDes _valordosServicos = new NumericoDes("ValordosServicos", 15, true, true, 2);
        private readonly NumericoDes _valordasDeducoes = new NumericoDes("ValordasDeducoes", 15, true, true, 2);
        private readonly AlphaDes _reservado3 = new AlphaDes("Reservado3", 30);
        private readonly NumericoDes _valordoISS = new NumericoDes("ValordoISS", 15, true, true, 2);
        private readonly NumericoDes _iSSRetido = new NumericoDes("ISSRetido", 1, true, true, 0);
        private readonly NumericoDataAnoMesDia _datadeCompetencia = new NumericoDataAnoMesDia("DatadeCompetencia", true, 8);
        private readonly AlphaDes _codigodaObra = new AlphaDes("CodigodaObra", 15);
        private readonly AlphaDes _anotacaoResponsabilidadeTecnica = new AlphaDes("AnotacaoResponsabilidadeTecnica", 15);
        private readonly AlphaDes _discriminacaodosServicos = new AlphaDes("DiscriminacaodosServicos", 4000);
        /// <summary>
        /// Fixes the record type to "40", keeps the repository for Append and registers the field
        /// instances once; Append then reuses these same instances for every line.
        /// </summary>
        public RegistroTipo40(IDesRioJaneiroRjRepository desRioJaneiroRjRepository) : base("40")
        {
            _desRjRepository = desRioJaneiroRjRepository;
            AddFields();
        }
        /// <summary>
        /// Registers each declared field instance exactly once, in the same sequence as the
        /// declarations above.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoNota);
            AddField(_serieDaNota);
            AddField(_numerodaNota);
            AddField(_datadeEmissaodoNota);
            AddField(_statusDaNota);
            AddField(_tipoCpfOuCnpj);
            AddField(_cpfOuCnpj);
            AddField(_inscricaoMunicipal);
            AddField(_inscricaoEstadual);
            AddField(_nomeRazaoSocialPrestador);
            AddField(_tipoLogradouroPrestador);
            AddField(_LogradouroPrestador);
            AddField(_numeroPrestador);
            AddField(_complementoPrestador);
            AddField(_bairroPrestador);
            AddField(_cidadePrestador);
            AddField(_estadoPrestador);
            AddField(_cepPrestador);
            AddField(_telefonePrestador);
            AddField(_emailPrestador);
            AddField(_tipoTributacaoServicos);
            AddField(_reservado);
            AddField(_opcaoPeloSimples);
            AddField(_codigodoServicoFederal);
            AddField(_reservado2);
            AddField(_codigodoBeneficio);
            AddField(_codigodoServicoMunicipal);
            AddField(_aliquota);
            AddField(_valordosServicos);
            AddField(_valordasDeducoes);
            AddField(_reservado3);
            AddField(_valordoISS);
            AddField(_iSSRetido);
            AddField(_datadeCompetencia);
            AddField(_codigodaObra);
            AddField(_anotacaoResponsabilidadeTecnica);
            AddField(_discriminacaodosServicos);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) 
        {
            // One helper instance supplies the document type, address type and taxation code
            // conversions for every line of this call.
            var da = new ExtensoesDesRioJaneiroRj();

            var estabelecimentoDesRioJaneiroRj = _desRjRepository.Estabelecimentos;

            // Rows are grouped by every attribute in this key, so rows of one document that differ
            // in any of them, for example in DocDueDate, end up as separate lines.
            foreach (var mov in _desRjRepository.Movimentos
                .SomenteEntradas()
                .SomenteNaoCancelados()
                .GroupBy(x => new 
                { 
                    x.DocEntry, 
                    x.DocNum,
                    x.Serial,
                    x.SeriesStr,
                    x.Model,
                    x.CodigoIbgeMunicipio,
                    x.DocLanc,
                    x.DocDueDate,
                    x.DataEntradaSaida,
                    x.IsCancelado
                }))
            {

                // Only the first row's participant is read; when it is null, an empty Participante
                // is used so the reads below still have an object.
                var participante = mov.Select(x => (Participante)x.Participante).FirstOrDefault() ?? new Participante();
                // Matches the first row's Item code against the service items; item stays null
                // when nothing matches, which is why the later reads from it use the
                // null-conditional operator.
                var item = _desRjRepository.ItensServico.Where(x => x.Codigo == mov.Select(c => c.Item).First()).FirstOrDefault();
                // The shared counter advances once per group, before any field of that line is
                // filled.
                _desRjRepository.NumeroDaLinha++;

                _tipoNota.Value = da.TipoDocumentoDesRioJaneiroRj(mov.Key.Model, mov.Key.CodigoIbgeMunicipio);
                _serieDaNota.Value = mov.Key.SeriesStr;
                _numerodaNota.Value = mov.Key.Serial;
                _datadeEmissaodoNota.Value = mov.Key.DocLanc;
                _statusDaNota.Value = mov.Key.IsCancelado ? 2 : 1;
                // Code 1 when the participant has no CNPJ and the CPF is sent instead, otherwise
                // 2; the next assignment picks the same document.
                _tipoCpfOuCnpj.Value = string.IsNullOrEmpty(participante.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(participante.Cnpj) ? participante.Cpf.NoSimbols() : participante.Cnpj.NoSimbols();
                _inscricaoMunicipal.Value = participante.Im.NoSimbols();
                // A participant registered as ISENTO is sent as 0, since this field is numeric.
                _inscricaoEstadual.Value = participante.Ie.NoSimbols() == "ISENTO" ? "0" : participante.Ie.NoSimbols();
                _nomeRazaoSocialPrestador.Value = participante.Nome.NoAccents();
                _tipoLogradouroPrestador.Value = da.ObterTipoEndereco(participante.Endereco).NoSimbols();
                _LogradouroPrestador.Value = participante.Endereco.NoSimbols();
                _numeroPrestador.Value = participante.Numero;
                _complementoPrestador.Value = participante.Complemento.NoSimbols();
                _bairroPrestador.Value = participante.Bairro.NoAccents();
                _cidadePrestador.Value = participante.NomeMunicipio.NoSimbols();
                _estadoPrestador.Value = participante.State;
                _cepPrestador.Value = participante.Cep.NoSimbols();
                _telefonePrestador.Value = participante.Fone1.NoSimbols();
                _emailPrestador.Value = participante.Email;
                // The largest OrigemIbge among the group's rows is the single input for the
                // taxation type.
                _tipoTributacaoServicos.Value = da.TributacaodeServicodaNotaRioJaneiroRj(mov.Max(c=>c.OrigemIbge));
                _opcaoPeloSimples.Value = 0;
                _codigodoServicoFederal.Value = item?.CodigoServicoFornecimento.SomenteNumeros();
                _reservado.Value = string.Empty;
                _codigodoBeneficio.Value = string.Empty;
                _codigodoServicoMunicipal.Value = item?.CodigoDeServicoDaDeclaracaoDeSercvico.SomenteNumeros();
                _reservado2.Value = string.Empty;

                // Retention is decided by the whole group's ValorIssRetido sum. Rows with
                // ValorMercadoria 100 and 50, ValorIssRetido 0 and 3 and BaseIssRetido 100 and 50
                // give services 150, iSSRetido 1, base 150, ISS 3 and deductions 0. Without any
                // retained amount, the normal base, rate and ISS columns are used instead.
                decimal valorDosServicos = mov.Sum(c => c.ValorMercadoria);
                int iSSRetido = mov.Sum(c => c.ValorIssRetido) > 0 ? 1 : 0;
                decimal baseISS = iSSRetido > 0 ? mov.Sum(c => c.BaseIssRetido) : mov.Sum(c => c.ValorBaseIss);
                // The rate comes from the first row only, taken from the retained or the normal
                // column by the same switch.
                decimal aliquota = iSSRetido > 0 ? mov.Select(c => c.AliqIssRetido).FirstOrDefault() : mov.Select(c => c.AliqIssValor).FirstOrDefault();
                decimal valorIss = iSSRetido > 0 ? mov.Sum(c => c.ValorIssRetido) : mov.Sum(c => c.ValorIss);
                // Deductions are the amount by which services exceed the base, or 0 when the base
                // is not positive. For example, services 150 with a base of 120 give 30, while a
                // base of 0 gives 0 rather than 150.
                decimal valorDasDeducoes = baseISS > 0 ? valorDosServicos - baseISS : 0;
                
                _iSSRetido.Value = iSSRetido;
                _aliquota.Value = aliquota;
                _valordosServicos.Value = valorDosServicos;
                _valordasDeducoes.Value = valorDasDeducoes;
                _valordoISS.Value = valorIss;

                // Same test as iSSRetido: documents with retained ISS use DocDueDate, the others
                // DataEntradaSaida.
                _datadeCompetencia.Value = mov.Sum(c => c.ValorIssRetido) > 0 ? mov.Key.DocDueDate : mov.Key.DataEntradaSaida;
                // Max picks a single code when the group's rows carry different ones.
                _codigodaObra.Value = mov.Max(x => x.CodigoObra);
                _anotacaoResponsabilidadeTecnica.Value = string.Empty;
                _reservado3.Value = string.Empty;
                // Likewise, a single description is chosen by Max across the rows and then
                // stripped of accents.
                _discriminacaodosServicos.Value = mov.Max(c=>c.Descricao).NoAccents();
                // Writes the current field values as one line. Every field is assigned above on
                // each pass, so no value carries over from the previous document.
                AppendLine(stringBuilder);
            }

        }
    }


}
