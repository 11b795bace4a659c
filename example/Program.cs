/*
 * Does the host's part of Unity: starts the game in SampleScene, or in the scene named as the
 * argument, and plays it from the lines typed on standard input, showing the screen after each.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Sessao sessao = new Sessao(args.Length > 0 ? args[0] : "SampleScene");
        Console.Write(sessao.Tela());
        string linha;
        while (!sessao.Terminou && (linha = Console.ReadLine()) != null)
        {
            sessao.Executar(linha);
            Console.Write(sessao.Tela());
        }
    }
}
