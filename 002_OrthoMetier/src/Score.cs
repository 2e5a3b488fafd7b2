/*
 * Plain stored data record linking a result to a player through IdJoueur, with its counts,
 * duration and timestamp; it holds no logic.
 */
namespace Ortho.Metier
{
    using Welteria.Tools.Db.Collection;
    using System;

    public class Score : Collectionnable
    {
        public override int Id { get; set; }
        public int IdJoueur { get; set; }
        public int Valeur { get; set; }
        public int Points { get; set; }
        public int Minutes { get; set; }
        public int Affichage { get; set; }
        public int NbMots { get; set; }
        public int NbErreurs { get; set; }
        public DateTime DateHeure { get; set; }
    }
}
