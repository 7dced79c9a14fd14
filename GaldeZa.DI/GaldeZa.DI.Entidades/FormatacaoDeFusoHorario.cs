/*
 * Formats a date and time as a W3C string, either as the server time unchanged or shifted into a
 * chosen system time zone. The ObterFormatoW3C overloads and the four-argument ObterLocalW3C pick
 * the input value. They can keep the server's date while taking the time of day from the local
 * machine. All of them end in the three-argument ObterLocalW3C or in ObterDoServidorW3C, and both
 * format through HoraFormatada.
 */
using System;
using GaldeZa.Tipos;
using Obberel.DI;


namespace GaldeZa.DI.Entidades
{
    public class FormatacaoDeFusoHorario
    {
        public string ObterFormatoW3C(DateTime horaDoServidor, bool fusoHoarioPersonalizado, string timeZoneId, bool horarioDeVersao, bool dataHoraUsuarioLogado)
        {
            if (!fusoHoarioPersonalizado)
            {
                return ObterDoServidorW3C(horaDoServidor);
            }

            return ObterLocalW3C(dataHoraUsuarioLogado ? ObterHoraDoUsuario(horaDoServidor) : horaDoServidor, timeZoneId, horarioDeVersao);
        }

        /// <summary>
        /// Works like the first overload but reads the current date and time from the database
        /// server itself.
        /// </summary>
        public string ObterFormatoW3C(bool dataHoraUsuarioLogado, bool fusoHoarioPersonalizado, string timeZoneId, bool horarioDeVersao)
        {
            var horaDoServidor = DataBaseAdapter.GetServerDate();

            if (!fusoHoarioPersonalizado)
            {
                return ObterDoServidorW3C(horaDoServidor);
            }

            return ObterLocalW3C(dataHoraUsuarioLogado ? ObterHoraDoUsuario(horaDoServidor) : horaDoServidor, timeZoneId, horarioDeVersao);
        }

        public string ObterLocalW3C(DateTime horaDoServidor, string timeZoneId, bool horarioDeVersao, bool dataHoraUsuarioLogado)
        {
            return ObterLocalW3C(dataHoraUsuarioLogado ? ObterHoraDoUsuario(horaDoServidor) : horaDoServidor, timeZoneId, horarioDeVersao);
        }

        /// <summary>
        /// Shifts the clock by the whole-hour difference between the chosen zone's base offset and
        /// the offset from the implicit DateTime conversion. That conversion gives the local offset
        /// for Local or Unspecified kinds and zero for Utc. The result is labelled with the chosen
        /// zone's base offset. Example: with system offset -3, chosen offset -4 and input 10:00,
        /// the result is 09:00 at -04:00.
        /// </summary>
        public string ObterLocalW3C(DateTime horaDoServidor, string timeZoneId, bool horarioDeVersao)
        {
            var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId) ?? TimeZoneInfo.Local;

            var baseUtcOffsetHoraDoServidor = timeZoneInfo.BaseUtcOffset;
            var baseUtcOffsetHorarioDoSistema = DateTimeOffsetLocal(horaDoServidor).Offset;
            var baseUtcOffsetNovoTimeZoneEscolhido = timeZoneInfo.BaseUtcOffset;

            var horaComFusoDoServidor = new DateTimeOffset(horaDoServidor.Ticks, baseUtcOffsetHoraDoServidor);

            var valorDaSubtracao = baseUtcOffsetNovoTimeZoneEscolhido.Hours - baseUtcOffsetHorarioDoSistema.Hours;

            valorDaSubtracao *= -1;

            var dataHoraComNovoFuso = horaComFusoDoServidor.Subtract(new TimeSpan(valorDaSubtracao, 0, 0));

            // The flag comes from the caller, not from the zone's rules. Traced: valorTotal is the
            // chosen hours plus one and the offset is relabelled to it. Subtracting minus one hour
            // then adds one, so 09:00 at -04:00 becomes 10:00 at -03:00.
            if (horarioDeVersao)
            {
                // desconto de 1 hora do horário de verão
                var valorTotal = baseUtcOffsetNovoTimeZoneEscolhido.Hours - 1 * -1;
                dataHoraComNovoFuso = new DateTimeOffset(dataHoraComNovoFuso.Ticks, new TimeSpan(valorTotal, 0, 0));
                dataHoraComNovoFuso = dataHoraComNovoFuso.Subtract(new TimeSpan(-1, 0, 0));
            }

            return HoraFormatada(dataHoraComNovoFuso);
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public string HoraFormatada(DateTimeOffset dataEHora)
        {
            // Delegates to the DateTimeToStringW3c extension, so the output format and the printed
            // offset come from the value passed in.
            return dataEHora.DateTimeToStringW3c();
        }

        /// <summary>
        /// Formats the server time without shifting it. The DateTime converts implicitly, so its
        /// Kind decides which offset is printed.
        /// </summary>
        public string ObterDoServidorW3C(DateTime horaDoServidor)
        {
            return HoraFormatada(horaDoServidor);
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public DateTimeOffset DateTimeOffsetLocal(DateTimeOffset dataEHora)
        {
            // Returns its input unchanged. The offset used above comes from the implicit DateTime
            // conversion made at the call.
            return dataEHora;
        }

        /// <summary>
        /// Combines the server's year, month and day with the local machine's hour through
        /// millisecond. The result has Unspecified kind, so later conversions treat it as local
        /// time.
        /// </summary>
        DateTime ObterHoraDoUsuario(DateTime horaDoServidor)
        {
            var agora = DateTime.Now;
            return new DateTime(horaDoServidor.Year,horaDoServidor.Month,horaDoServidor.Day, agora.Hour,agora.Minute, agora.Second, agora.Millisecond); 
        }
    }
}
