/*
 * Memoizes certificate data for the life of the process in a static concurrent dictionary. The key
 * is a string joined from an EntidadeCertificado's three ids, serial, expiration ticks and
 * password. A change in any of those values gives a new key and the loader runs again, while old
 * entries stay because nothing here removes them.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;

namespace GaldeZa.DI.Entidades
{
    public static class CacheDeCertificados
    {
        private static readonly ConcurrentDictionary<string, DadosDoCertificado> Cache = new ConcurrentDictionary<string, DadosDoCertificado>();

        public static DadosDoCertificado ObterOuCarregar(
            EntidadeCertificado entidadeCertificado,
            Func<DadosDoCertificado> carregar)
        {
            var chave = ObterChave(
                entidadeCertificado.EntidadeId,
                entidadeCertificado.Id,
                entidadeCertificado.ArchiveId,
                entidadeCertificado.SerialDoCeriticado,
                entidadeCertificado.DataExpiracao,
                entidadeCertificado.Password);

            // Under concurrent calls for one new key, GetOrAdd may run carregar more than once,
            // but only one result is stored and every caller receives that one.
            return Cache.GetOrAdd(chave, _ => carregar());
        }

        public static string ObterChave(
            int entidadeId,
            int id,
            int archiveId,
            string serialDoCeriticado,
            DateTime dataExpiracao,
            string password)
        {
            // Entity 3, id 7, archive 9, serial "AB" and password "x" give "3|7|9|AB|<ticks>|x";
            // using Ticks keeps the full date and time in the key.
            return string.Join(
                "|",
                entidadeId,
                id,
                archiveId,
                serialDoCeriticado,
                dataExpiracao.Ticks,
                password);
        }
    }

    public class DadosDoCertificado
    {
        public string Caminho { get; set; }

        public string Senha { get; set; }

        public X509Certificate2 Certificado { get; set; }
    }
}
