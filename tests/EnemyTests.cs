/*
 * Three tests that play the "Wave" scene frame by frame through Sessao. The first checks that a
 * spawned enemy's life grows with the wave and that the enemy is removed at zero life. The second
 * checks that slimes hop toward the player and stand still while hurt. The third checks that a
 * samurai closes in and strikes, with a pause before its second hit counts. The last two call
 * SemOndas first, so the only enemies present are the ones placed with Criar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Jogo
{
    [Fact]
    public void SpawnedLifeGrowsWithTheWaveAndAtZeroTheEnemyLeaves()
    {
        Sessao sessao = new Sessao("Wave");
        WaveSpawner spawner = Um<WaveSpawner>();
        sessao.Frames(0.1f);
        // With a fresh session and the random seed of 7 set in Jogo, a tenth of a second is enough
        // for the first enemy to appear.
        GameObject inimigo = spawner.spawnedEnemies[0];
        Atributos atributos = inimigo.GetComponent<Atributos>();
        float prefab = Origem(inimigo).enemyPrefab.GetComponent<Atributos>().maxLife;
        // Life is the prefab's maxLife plus 2 per wave: with maxLife 10 at wave 1, the spawned
        // enemy has 12.
        Assert.Equal(prefab + spawner.currWave * 2, atributos.vida);
        Assert.Contains("life " + atributos.vida, sessao.Tela());

        // The damage equals the current life, so the enemy reaches exactly zero.
        atributos.recebeDano(atributos, atributos.vida, false, false, true);
        sessao.Frames(0.02f);
        // Checks the destroyed state through Object's conversion to bool, which is false once the
        // object is destroyed.
        Assert.False(inimigo);
        Assert.DoesNotContain(inimigo, spawner.spawnedEnemies);
    }

    [Fact]
    public void SlimeHopsTowardThePlayerAndStandsStillWhileHurting()
    {
        Sessao sessao = new Sessao("Wave");
        GameObject slime = SemOndas()[0].enemyPrefab;
        GameObject direita = Criar(slime, 8f), esquerda = Criar(slime, -8f);
        sessao.Frames(0.5f);
        // A height above 0.6 shows that the slime is in the air, hopping, and not only sliding.
        Assert.True(direita.transform.position.x < 7.5f && direita.transform.position.y > 0.6f, "hops left from the right");
        Assert.True(esquerda.transform.position.x > -7.5f && esquerda.transform.position.y > 0.6f, "hops right from the left");
        Assert.False(direita.GetComponent<SpriteRenderer>().flipX);
        Assert.True(esquerda.GetComponent<SpriteRenderer>().flipX);

        Transform parado = Parado(slime, sessao).transform;
        float x = parado.position.x;
        sessao.Frames(3.5f);
        // Parado has already put this slime into Hurting, so its x must not change while it stays
        // hurt.
        Assert.Equal(x, parado.position.x);
    }

    [Fact]
    public void SamuraiRunsUpAndStrikesUnlessThePlayerIsInvincible()
    {
        Sessao sessao = new Sessao("Wave");
        GameObject samurai = SemOndas()[1].enemyPrefab;
        MovimentController player = Player;
        // With no knockback force, the hit does not push the player away, so the samurai stays in
        // reach for its second strike.
        player.knockbackForce = 0f;
        Transform inimigo = Criar(samurai, 10f).transform;
        sessao.Frames(1f);
        Assert.True(inimigo.position.x < 8f, "runs toward the player");

        Esperar(sessao, () => player.Vida < 200f, 6f);
        // A strike costs 20 plus the wave number: at wave 1, 200 life falls to 179 and then to
        // 158.
        float golpe = 20f + Um<WaveSpawner>().currWave;
        Assert.Equal(200f - golpe, player.Vida);
        Assert.True(player.dano && player.knockFromRight, "knocked back from the right");
        sessao.Frames(1.6f);
        // 1.6 seconds after the first hit, life is unchanged; only after another 1.5 seconds does
        // the second hit count.
        Assert.Equal(200f - golpe, player.Vida);
        sessao.Frames(1.5f);
        Assert.Equal(200f - 2 * golpe, player.Vida);
    }
}
