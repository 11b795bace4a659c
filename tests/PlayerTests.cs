/*
 * Plays the Wave scene with the spawner's enemy list taken out and checks the player controller.
 * It covers walking and facing, the double jump and dash, and the three-hit combo against enemies
 * in front. It also covers damage and knockback from ghosts and slimes with invincibility
 * afterwards, and armour and death. Input goes in as strings naming axes, keys and durations.
 * Results are read from the player's fields, its transform and the session's screen dump.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests : Jogo
{
    [Fact]
    public void WalksJumpsTwiceAndDashes()
    {
        Sessao sessao = new Sessao("Wave");
        SemOndas();
        Transform player = Player.transform;
        float x = player.position.x;
        sessao.Executar("Horizontal=1 0.5");
        // Holding right for 0.5 s must move exactly velocidadeMovimento * 0.5, checked to two
        // decimals, and make the x scale positive.
        Assert.Equal(x + Player.velocidadeMovimento * 0.5f, player.position.x, 2);
        Assert.True(Player.seeRight && player.localScale.x > 0);
        sessao.Executar("Horizontal=-1 0.5");
        // Holding left for the same time brings the player back to the starting x and makes the
        // scale negative.
        Assert.Equal(x, player.position.x, 2);
        Assert.True(!Player.seeRight && player.localScale.x < 0);

        // chao is the standing height; a single Space must lift the player more than one unit
        // above it.
        float chao = player.position.y;
        sessao.Executar("Space");
        Assert.True(player.position.y > chao + 1f);
        // The second Space comes mid-air and must restart the climb with vertical speed above 3. A
        // third press 0.3 s later must not, leaving speed under 2.
        sessao.Executar("Space");
        Assert.True(Player.rigidbody2d.velocity.y > 3f, "the second jump starts again");
        sessao.Executar("0.3");
        sessao.Executar("Space 0.02");
        Assert.True(Player.rigidbody2d.velocity.y < 2f, "a third jump does nothing");

        // The player last faced left, and the first dash is expected to carry it more than 5 units
        // that way.
        sessao.Executar("2");
        x = player.position.x;
        sessao.Executar("LeftShift");
        Assert.True(player.position.x < x - 5f, "the first dash goes left by " + (x - player.position.x));
        Assert.Contains("dash", sessao.Tela());
    }

    [Fact]
    public void ComboHitsWhatIsInFrontLiftsThenPushesIt()
    {
        Sessao sessao = new Sessao("Wave");
        GameObject slime = SemOndas()[0].enemyPrefab;
        sessao.Executar("Horizontal=1 0.02");
        // Two idle slimes are placed, one 1.5 units ahead of the right-facing player and one 2.5
        // behind. The rear one must keep full life, so hits only reach what is in front.
        Atributos frente = Parado(slime, sessao), atras = Parado(slime, sessao);
        float x = Player.transform.position.x;
        frente.transform.position = new Vector3(x + 1.5f, 0.5f, 0f);
        atras.transform.position = new Vector3(x - 2.5f, 0.5f, 0f);
        sessao.Tela();
        float vida = frente.vida, dano = Player.forcaAtaque;

        // Each Fire1 removes forcaAtaque once, so after three presses life is vida - 3 * dano. The
        // second hit also lifts the target above 0.55, and the third pushes it more than 0.3
        // further along x.
        sessao.Executar("Fire1");
        Assert.Contains("AttackOne", sessao.Tela());
        Assert.Equal(vida - dano, frente.vida);
        sessao.Executar("Fire1");
        Assert.Contains("sounds: ataque\n", sessao.Tela());
        Assert.Equal(vida - 2 * dano, frente.vida);
        Assert.True(frente.transform.position.y > 0.55f, "the second hit lifts it");
        float antes = frente.transform.position.x;
        sessao.Executar("Fire1");
        Assert.Contains("AttackThree", sessao.Tela());
        Assert.Equal(vida - 3 * dano, frente.vida);
        Assert.True(frente.transform.position.x > antes + 0.3f, "the third hit pushes it away");
        Assert.Equal(atras.maxLife, atras.vida);
    }

    [Fact]
    public void TouchingAGhostOrASlimeHurtsKnocksAwayAndGivesInvincibility()
    {
        Sessao sessao = new Sessao("Wave");
        GameObject slime = SemOndas()[0].enemyPrefab;
        MovimentController player = Player;
        // A ghost placed just right of and above the player must, within 0.3 s, cost 20 life (200
        // to 180), push the player left past -0.5 and turn the ghost's collider off.
        GameObject fantasma = Object.Instantiate(Um<GhostAndBatGenerator>().ghostPrefab, default, Quaternion.identity);
        fantasma.transform.position = new Vector3(0.6f, 2f, 0f);
        sessao.Frames(0.3f);
        Assert.Equal(180f, player.Vida);
        Assert.True(player.transform.position.x < -0.5f, "knocked away from the ghost");
        Assert.False(fantasma.GetComponent<CircleCollider2D>().enabled);
        // The measured time adds back the 0.3 s already waited and must reach invincibleTime. The
        // ghost collider is on again 0.02 s after invincibility ends.
        float invencivel = 0.3f + Esperar(sessao, () => !player.invincible, 5f);
        Assert.True(invencivel >= player.invincibleTime, "invincible for " + invencivel);
        sessao.Frames(0.02f);
        Assert.True(fantasma.GetComponent<CircleCollider2D>().enabled);

        Atributos atributos = Parado(slime, sessao);
        float x = player.transform.position.x;
        // The idle slime sits 0.8 left of the player. The hurt flag dano must last knockbackTime
        // within 0.03 s, life must drop from 180 to 160, and the push goes right, away from the
        // slime.
        atributos.transform.position = new Vector3(x - 0.8f, 0.5f, 0f);
        Criar(slime, 40f);
        Criar(slime, -40f);
        Esperar(sessao, () => player.dano, 1f);
        Assert.InRange(Esperar(sessao, () => !player.dano, 1f), player.knockbackTime - 0.03f, player.knockbackTime + 0.03f);
        Assert.Equal(160f, player.Vida);
        Assert.True(player.transform.position.x > x + 0.5f, "knocked away from the slime");

        sessao.Frames(2f);
        atributos.transform.position = player.transform.position + new Vector3(-0.8f, -0.5f, 0f);
        Esperar(sessao, () => player.dano, 1f);
        // Every Dano object is destroyed mid-knockback; the hurt state must still end within a
        // second.
        Engine.Find<Dano>().ToList().ForEach(d => Object.Destroy(d.gameObject));
        Assert.True(Esperar(sessao, () => !player.dano, 1f) < 1f, "the knockback ends with no enemy left");
    }

    [Fact]
    public void ArmourTakesDamageFirstAndDeathShowsTheDeathScreen()
    {
        Sessao sessao = new Sessao("Wave");
        SemOndas();
        MovimentController player = Player;
        // With 30 armour, 20 damage comes off the armour alone, leaving life 200 and armour 10.
        player.protection = 30f;
        player.TakeDamage(20f);
        Assert.Equal((200f, 10f), (player.Vida, player.protection));

        sessao.Frames(2f);
        player.protection = 0f;
        // At 20 life with no armour, 20 damage kills. The death sound plays at once, but the death
        // screen and pause appear only about a second later.
        player.Vida = 20f;
        player.TakeDamage(20f);
        sessao.Frames(0.1f);
        Assert.Contains("sounds: morte", sessao.Tela());
        Assert.False(Mostra("telaDeath"));
        // Input after death must not turn the player, whose x scale stays at 7.
        sessao.Executar("Horizontal=-1");
        Assert.Equal(7f, player.transform.localScale.x);
        sessao.Frames(0.9f);
        Assert.True(Mostra("telaDeath"));
        Assert.Contains("paused", sessao.Tela());
    }
}
