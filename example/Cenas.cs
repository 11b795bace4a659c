/*
 * Does the host's part of Unity: lays out the game's scenes as its scene files would, creating the
 * objects with their components and the field values that the scripts read. Sprites and clips are
 * blank named placeholders.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every layout method here builds its scene from nothing, with no file read; Engine.LoadScene has
/// already removed the previous scene's objects when a layout runs.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// Layer numbers for the objects' layer fields; the masks below shift 1 by them, so LayerPlayer
    /// 3 gives 8, LayerChao 6 gives 64 and LayerInimigos 9 gives 512.
    /// </summary>
    public const int LayerPlayer = 3, LayerUI = 5, LayerChao = 6, LayerInimigos = 9, LayerFantasma = 10;

    // The panels that the screen lists while they show.
    public static readonly List<GameObject> paineis = new List<GameObject>();

    /// <summary>
    /// Maps scene names to layouts for Engine.LoadScene; SampleScene and MainMenu both build the
    /// same menu, and calling this again only rewrites the same three keys.
    /// </summary>
    public static void Registrar()
    {
        Engine.scenes["SampleScene"] = MenuPrincipal;
        Engine.scenes["MainMenu"] = MenuPrincipal;
        Engine.scenes["Wave"] = Wave;
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local to pai and scaled by its scale,
    /// which the detectors under the scaled player and enemies rely on.
    /// </summary>
    static GameObject Objeto(string nome, Transform pai = null, float x = 0f, float y = 0f)
    {
        GameObject objeto = new GameObject(nome);
        objeto.transform.parent = pai;
        objeto.transform.localPosition = new Vector3(x, y, 0f);
        return objeto;
    }

    /// <summary>
    /// Besides putting the panel on the UI layer and showing or hiding it, this appends it to
    /// paineis, so the order of Painel calls fixes each panel's index there.
    /// </summary>
    static GameObject Painel(string nome, Transform pai, bool ativo = false)
    {
        GameObject painel = Objeto(nome, pai);
        painel.layer = LayerUI;
        painel.SetActive(ativo);
        paineis.Add(painel);
        return painel;
    }

    /// <summary>
    /// Adds a TextMeshPro text on a new child of pai; Sessao finds texts by their object's name, so
    /// the names given here are the ones a type command uses.
    /// </summary>
    static TMP_Text Texto(string nome, GameObject pai, string texto = "")
    {
        TMP_Text componente = Objeto(nome, pai.transform).AddComponent<TextMeshProUGUI>();
        componente.text = texto;
        return componente;
    }

    static Image Imagem(string nome, GameObject pai) => Objeto(nome, pai.transform).AddComponent<Image>();

    static Slider Barra(string nome, GameObject pai) => Objeto(nome, pai.transform).AddComponent<Slider>();

    // Sets a field whatever its access, as the scene file sets [SerializeField] ones.
    static void Campo(object alvo, string campo, object valor)
        => alvo.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(alvo, valor);

    /// <summary>
    /// The list is static and outlives scene loads, so it is emptied first; otherwise the indexes
    /// read below would point at the old scene's panels.
    /// </summary>
    static void MenuPrincipal()
    {
        paineis.Clear();
        GameObject canvas = Objeto("Canvas");
        GameObject principal = Painel("painelMenuPrincipal", canvas.transform, true);
        // With painelMenuPrincipal at 0, this order puts painelOpcoes at 1, painelMenuResolution
        // at 2, painelNovoJogo at 3, painelIniciar at 4, painelMenuQuality at 5, painelMenuPainel
        // at 6, painelMenuSounds at 7 and painelSairJogo at 8.
        foreach (string nome in new[] { "painelOpcoes", "painelMenuResolution", "painelNovoJogo", "painelIniciar", "painelMenuQuality", "painelMenuPainel", "painelMenuSounds", "painelSairJogo" })
        {
            Painel(nome, canvas.transform);
        }
        // Index 7 is painelMenuSounds, which receives the mute image and both sliders below.
        GameObject sons = paineis[7];
        // Indexes 2 and 5 are the resolution and quality panels, which get NewBehaviourScript here
        // as they do in the Wave scene.
        paineis[2].AddComponent<NewBehaviourScript>();
        paineis[5].AddComponent<NewBehaviourScript>();

        MenuPrincipalManager menu = canvas.AddComponent<MenuPrincipalManager>();
        menu.nameScene = "Wave";
        // The nickname text sits on painelIniciar, index 4, so it shows only with that panel.
        menu.nickname = Texto("Nickname", paineis[4]);
        // Each panel goes into the MenuPrincipalManager field named as the panel, private ones
        // too; a panel whose name matches no field makes GetField return null and Campo throw, so
        // renaming either side breaks the layout.
        paineis.ForEach(painel => Campo(menu, painel.name, painel));

        SoundController som = canvas.AddComponent<SoundController>();
        // The music source lives on a root object of its own, outside the canvas, and reaches
        // SoundController through its private field.
        AudioSource musica = Objeto("Musica").AddComponent<AudioSource>();
        musica.clip = new AudioClip("musica");
        Campo(som, "fundoMusical", musica);
        Campo(som, "somLigadoSprite", new Sprite("som ligado"));
        Campo(som, "somDesligadoSprite", new Sprite("som desligado"));
        Campo(som, "muteImage", Imagem("Mute", sons));
        som.musicaSlider = Barra("MusicaSlider", sons);
        som.effectsSlider = Barra("EffectsSlider", sons);

        // The record text sits on the main panel, the only one shown at start.
        canvas.AddComponent<SetScore>().textScore = Texto("Recorde", principal);
        canvas.AddComponent<Options>();

        // DropdownSample gets its text and both dropdowns as children of its own object; the
        // dropdowns' object names are the ones a pick command uses.
        GameObject amostra = Objeto("DropdownSample", canvas.transform);
        DropdownSample dropdowns = amostra.AddComponent<DropdownSample>();
        Campo(dropdowns, "text", Texto("DropdownText", amostra));
        Campo(dropdowns, "dropdownWithoutPlaceholder", Objeto("DropdownWithoutPlaceholder", amostra.transform).AddComponent<TMP_Dropdown>());
        Campo(dropdowns, "dropdownWithPlaceholder", Objeto("DropdownWithPlaceholder", amostra.transform).AddComponent<TMP_Dropdown>());
    }

    /// <summary>
    /// Lays out the play scene: background and ground, a canvas of panels, the player, two enemy
    /// prefabs with a spawner, the score, the flying generators and the UI controllers, emptying
    /// paineis first for the same reason as MenuPrincipal.
    /// </summary>
    static void Wave()
    {
        paineis.Clear();
        Objeto("Fundo").AddComponent<SpriteRenderer>().gameObject.AddComponent<InfiniteBackground>();
        // The ground sits at y -1 on layer 6, which each ground mask below selects with 1 <<
        // LayerChao.
        GameObject chao = Objeto("Chao", null, 0f, -1f);
        chao.layer = LayerChao;
        chao.AddComponent<Collider2D>().size = new Vector2(400f, 2f);

        GameObject canvas = Objeto("Canvas");
        // Only TelaPlayer starts shown; Tutorial and ConfirmarTela are children of TelaPlayer and
        // UpgradeTela, so they show only while both they and their parent panel are active.
        GameObject telaPlayer = Painel("TelaPlayer", canvas.transform, true);
        GameObject tutorial = Painel("Tutorial", telaPlayer.transform);
        GameObject upgradeTela = Painel("UpgradeTela", canvas.transform);
        GameObject confirmarTela = Painel("ConfirmarTela", upgradeTela.transform);
        GameObject waitTela = Painel("WaitTela", canvas.transform);
        GameObject opcoes = Painel("painelOpcoes", canvas.transform);
        GameObject resolucao = Painel("painelMenuResolution", canvas.transform);
        GameObject qualidade = Painel("painelMenuQuality", canvas.transform);
        GameObject sons = Painel("painelMenuSounds", canvas.transform);
        GameObject sair = Painel("painelSairJogo", canvas.transform);
        GameObject reiniciar = Painel("telaReiniciar", canvas.transform);
        GameObject morte = Painel("telaDeath", canvas.transform);
        resolucao.AddComponent<NewBehaviourScript>();
        qualidade.AddComponent<NewBehaviourScript>();

        // Sessao looks this object up by the name Player each frame to read its state, position
        // and life, so the name must stay.
        GameObject player = Objeto("Player", null, 0f, 1f);
        player.tag = "Player";
        player.layer = LayerPlayer;
        player.transform.localScale = new Vector3(7f, 7f, 1f);
        player.AddComponent<Collider2D>().size = new Vector2(1f, 2f);
        Rigidbody2D corpo = player.AddComponent<Rigidbody2D>();
        SpriteRenderer sprite = player.AddComponent<SpriteRenderer>();
        player.AddComponent<AudioSource>();
        Animator animator = player.AddComponent<Animator>();
        // The first state, idle, is where the animator starts; a state with a length and a next
        // state moves on after that much scaled time, so AttackOne runs 0.2 s, then TransitionOne
        // 0.3 s, then idle, while states of length 0 such as dash stay until a trigger or bool
        // moves the animator; died goes to dead after 1 s.
        animator.runtimeAnimatorController = new AnimatorController()
            .State("idle", 0f, null, new IdleBehaviour())
            .State("AttackOne", 0.2f, "TransitionOne", new AttackOne())
            .State("TransitionOne", 0.3f, "idle", new TransitionOneBehavior())
            .State("AttackTwo", 0.2f, "TransitionTwo", new AttackTwo())
            .State("TransitionTwo", 0.3f, "idle", new TrasitionTwo())
            .State("AttackThree", 0.2f, "idle", new AttackThree())
            .State("dash", 0f, null, new playerDash())
            .State("takeDamage", 0f, null, new TakeDamage(), new Hurt())
            .State("died", 1f, "dead", new deathPlayer(), new Morte())
            .State("dead", 0f, null);

        MovimentController movimento = player.AddComponent<MovimentController>();
        Campo(movimento, "animator", animator);
        movimento.spriteRenderer = sprite;
        movimento.rigidbody2d = corpo;
        // The offset -1.01 / 7 is multiplied back by the player's scale of 7, putting the detector
        // 1.01 below the player's centre.
        movimento.detectorChao = Objeto("detectorChao", player.transform, 0f, -1.01f / 7f).transform;
        // A mask with only bit 6 set, 64, so the ground check sees only objects on the Chao layer.
        movimento.layerChao = 1 << LayerChao;
        movimento.deathSound = new AudioClip("morte");
        movimento.runingSound = new AudioClip("corrida");
        movimento.jumpSound = new AudioClip("pulo");
        movimento.dashSound = new AudioClip("dash");
        movimento.upgradeSound = new AudioClip("upgrade");
        movimento.takeDamage1Sound = new AudioClip("dano 1");
        movimento.takeDamage2Sound = new AudioClip("dano 2");
        movimento.takeDamage3Sound = new AudioClip("dano 3");
        // These texts and bars are children of TelaPlayer, so they hide whenever that panel does.
        movimento.nome = Texto("Nome", telaPlayer);
        movimento.hpText = Texto("HP", telaPlayer);
        movimento.lifeBar = Imagem("LifeBar", telaPlayer);
        movimento.whiteLifeBar = Imagem("WhiteLifeBar", telaPlayer);
        // The protection bar's object carries both the Image and the Protecao text, so hiding that
        // one object hides both.
        movimento.protectionBarObject = Objeto("ProtectionBar", telaPlayer.transform);
        movimento.protectionBar = movimento.protectionBarObject.AddComponent<Image>();
        movimento.protectionText = Texto("Protecao", movimento.protectionBarObject);
        movimento.dashSpeed = 25f;
        movimento.knockbackForce = 5f;
        movimento.knockbackTime = 0.2f;
        movimento.knockbackTimeTwo = 0.1f;
        movimento.invincibleTime = 1.5f;

        AttackController ataque = player.AddComponent<AttackController>();
        Campo(ataque, "animator", animator);
        ataque.playerController = movimento;
        ataque.attackSound = new AudioClip("ataque");
        // Local x 0.2 under the player's scale of 7 puts the attack area 1.4 to the right of the
        // player's centre.
        ataque.areaAtaque = Objeto("areaAtaque", player.transform, 0.2f, 0f).transform;
        // Mask 512 hits only objects on layer 9, where Inimigo puts each enemy.
        ataque.layerAtaque = 1 << LayerInimigos;

        // Inimigo returns an object already taken out of the scene, so the slime's parts are wired
        // on a prefab that runs only through the copies WaveSpawner instantiates; the slime has
        // scale 3, a 1 by 1 box and 30 life.
        GameObject slime = Inimigo("Slime", 3f, new Vector2(1f, 1f), 30f, out Transform chaoSlime);
        Movimento pulos = slime.AddComponent<Movimento>();
        // GetComponent returns the parts Inimigo added, and Instantiate points these references at
        // each copy's own parts.
        Campo(pulos, "animator", slime.GetComponent<Animator>());
        pulos.spriteRender = slime.GetComponent<SpriteRenderer>();
        pulos.rigidbody2d = slime.GetComponent<Rigidbody2D>();
        pulos.groundLayer = 1 << LayerChao;
        pulos.groundCheck = chaoSlime;

        // The samurai has scale 5, a 1 by 2 box and 50 life.
        GameObject samurai = Inimigo("Samurai", 5f, new Vector2(1f, 2f), 50f, out Transform chaoSamurai);
        SamuraiController espada = samurai.AddComponent<SamuraiController>();
        Campo(espada, "animator", samurai.GetComponent<Animator>());
        espada.spriteRender = samurai.GetComponent<SpriteRenderer>();
        espada.rigidbody2d = samurai.GetComponent<Rigidbody2D>();
        espada.dano = samurai.GetComponent<Dano>();
        espada.groundLayer = 1 << LayerChao;
        espada.groundCheck = chaoSamurai;
        // Mask 8 selects only the player's layer 3.
        espada.playerLayer = 1 << LayerPlayer;
        // Local x 0.3 under scale 5 puts the player check and the attack area 1.5 ahead of the
        // samurai's centre; the alert below sits 1.5 above it.
        espada.playerCheck = Objeto("playerCheck", samurai.transform, 0.3f, 0f).transform;
        espada.areaAttack = Objeto("areaAttack", samurai.transform, 0.3f, 0f).transform;
        espada.attackAlert = Objeto("attackAlert", samurai.transform, 0f, 0.3f);
        espada.attackAlert.AddComponent<SpriteRenderer>();

        GameObject ondas = Objeto("WaveSpawner");
        ondas.tag = "WaveSpawner";
        WaveSpawner spawner = ondas.AddComponent<WaveSpawner>();
        spawner.waveDuration = 4f;
        spawner.spawnLocations = new[] { Objeto("SpawnEsquerda", ondas.transform, -12f, 1f).transform, Objeto("SpawnDireita", ondas.transform, 12f, 1f).transform };
        // Wave budgets are currWave * 10, so wave 1 has 10: drawing a slime (3) then a samurai (5)
        // leaves 2, below both costs, and the wave stops at two enemies, spawned 4 / 2 = 2 seconds
        // apart.
        spawner.enemies = new List<Enemy> { new Enemy { enemyPrefab = slime, cost = 3 }, new Enemy { enemyPrefab = samurai, cost = 5 } };

        // The running total shows on TelaPlayer; the final points and the record sit on telaDeath
        // and show only with it.
        Score score = Objeto("Score").AddComponent<Score>();
        score.textTotal = Texto("Pontos", telaPlayer);
        score.textPontos = Texto("PontosFinais", morte);
        score.textRecordTitle = Texto("RecordeTitulo", morte, "Recorde");
        score.textRecord = Texto("Recorde", morte);

        // The generator sits at y 5; its ghost and bat are built and then taken out of the scene
        // by Engine.Prefab, so only their copies run.
        GhostAndBatGenerator gerador = Objeto("CenaryController", null, 0f, 5f).AddComponent<GhostAndBatGenerator>();
        GameObject fantasma = Objeto("Ghost");
        // The ghost has its own layer, 10, no gravity and a circle collider of radius 0.5.
        fantasma.layer = LayerFantasma;
        fantasma.AddComponent<Ghost>();
        fantasma.AddComponent<DanoGhost>();
        fantasma.AddComponent<AudioSource>().clip = new AudioClip("fantasma");
        fantasma.AddComponent<CircleCollider2D>().radius = 0.5f;
        fantasma.AddComponent<Rigidbody2D>().gravityScale = 0f;
        gerador.ghostPrefab = Engine.Prefab(fantasma);
        GameObject morcego = Objeto("Bat");
        // The SpriteRenderer added on this line is the same one handed to batFly's sprite field.
        morcego.AddComponent<batFly>().sprite = morcego.AddComponent<SpriteRenderer>();
        gerador.batPrefab = Engine.Prefab(morcego);

        Upgrade upgrade = canvas.AddComponent<Upgrade>();
        upgrade.Tutorial = tutorial;
        upgrade.TelaPlayer = telaPlayer;
        upgrade.UpgradeTela = upgradeTela;
        upgrade.WaitTela = waitTela;
        upgrade.ConfirmarTela = confirmarTela;
        upgrade.waveSpawner = spawner;
        upgrade.player = movimento;
        upgrade.refreshText = Texto("Atualizar", upgradeTela);
        upgrade.waitText = Texto("Contagem", waitTela);
        upgrade.confirmText = Texto("Confirmar", confirmarTela);
        // Fills nomeOption1 to nomeOption4, imageOption1 to imageOption4 and descOption1 to
        // descOption4 by name, twelve fields in all; a name with no matching field makes Campo
        // throw.
        for (int i = 1; i <= 4; i++)
        {
            Campo(upgrade, "nomeOption" + i, Texto("NomeOpcao" + i, upgradeTela));
            Campo(upgrade, "imageOption" + i, Imagem("ImagemOpcao" + i, upgradeTela));
            Campo(upgrade, "descOption" + i, Texto("DescricaoOpcao" + i, upgradeTela));
        }
        upgrade.Vida = new Sprite("vida");
        upgrade.Pontos = new Sprite("pontos");
        upgrade.Forca = new Sprite("forca");
        upgrade.CurarVida = new Sprite("curar vida");
        upgrade.Armadura = new Sprite("armadura");

        TelaController telas = canvas.AddComponent<TelaController>();
        telas.telaConfig = opcoes;
        telas.telaResolution = resolucao;
        telas.telaSound = sons;
        telas.telaQuality = qualidade;
        telas.telaExit = sair;
        telas.telaPlayer = telaPlayer;
        telas.telaDeath = morte;
        // The player's controller gets the same TelaController, which holds telaPlayer and
        // telaDeath.
        movimento.telaController = telas;

        Menu menu = canvas.AddComponent<Menu>();
        // The four panels go into Menu fields named as the panels, under the same rule as in
        // MenuPrincipal.
        foreach (GameObject painel in new[] { opcoes, resolucao, qualidade, sons })
        {
            Campo(menu, painel.name, painel);
        }
        UndoMenu desfazer = canvas.AddComponent<UndoMenu>();
        desfazer.cena = "Wave";
        desfazer.telaController = telas;
        Campo(desfazer, "painelSairJogo", sair);
        Campo(desfazer, "telaReiniciar", reiniciar);

        // SetVolume gets two new audio sources on root objects and a pair of sliders on the sound
        // panel.
        SetVolume volume = canvas.AddComponent<SetVolume>();
        volume.musicaVolume = Objeto("Musica").AddComponent<AudioSource>();
        volume.effectVolume = Objeto("Efeitos").AddComponent<AudioSource>();
        volume.musicaSlider = Barra("MusicaSlider", sons);
        volume.effectsSlider = Barra("EffectsSlider", sons);
    }

    // An enemy prefab: tagged, on the enemies' layer, with a body, a box, life and contact damage.
    static GameObject Inimigo(string nome, float escala, Vector2 tamanho, float vida, out Transform groundCheck)
    {
        GameObject inimigo = Objeto(nome);
        inimigo.tag = "Inimigos";
        // Layer 9 is what the player's attack mask 512 selects.
        inimigo.layer = LayerInimigos;
        inimigo.transform.localScale = new Vector3(escala, escala, 1f);
        inimigo.AddComponent<Collider2D>().size = tamanho;
        Animator animator = inimigo.AddComponent<Animator>();
        Rigidbody2D corpo = inimigo.AddComponent<Rigidbody2D>();
        SpriteRenderer sprite = inimigo.AddComponent<SpriteRenderer>();
        // Each enemy gets attack 20; only its life differs, taken from vida.
        Atributos atributos = inimigo.AddComponent<Atributos>();
        Campo(atributos, "animator", animator);
        atributos.sprite = sprite;
        atributos.rigidbody2d = corpo;
        atributos.maxLife = vida;
        atributos.ataque = 20f;
        inimigo.AddComponent<Dano>();
        inimigo.AddComponent<EnemyWaveTracker>();
        // The check sits 0.005 below half the box's height in world units: for the slime, -(0.5 +
        // 0.005) / 3 is about -0.168 local, which the scale of 3 turns back into -0.505.
        groundCheck = Objeto("groundCheck", inimigo.transform, 0f, -(tamanho.y / 2f + 0.005f) / escala).transform;
        // Engine.Prefab removes the object and its children from the scene and returns that same
        // object, reachable afterwards only through references kept to it.
        return Engine.Prefab(inimigo);
    }
}
