/*
 * Pauses the game when the wave spawner raises its refresh flag, offers four random upgrades and
 * applies the confirmed one to the player controller's stats. Update polls the flag and calls
 * UpgradePlayer, which freezes time and rolls a set through Refresh. RandomUpgrade fills one
 * slot's text and sprite and returns its amount. A choice button stores the pending id and amount,
 * and confirming applies them and starts Wait, whose countdown ends by starting the next wave.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour
{
    [Header("Telas")]
    public GameObject Tutorial;
    public GameObject TelaPlayer;
    public GameObject UpgradeTela;
    public GameObject WaitTela;
    public GameObject ConfirmarTela;
    [Header("Objects")]
    public WaveSpawner waveSpawner;
    /// <summary>
    /// Looked up by scene object name in Start, so it is null until Start has run.
    /// </summary>
    GhostAndBatGenerator ghost;
    public MovimentController player;
    
    [Header("Variaveis")]

    public int refreshTimes;
    public TMP_Text refreshText;
    public TMP_Text waitText;
    public TMP_Text confirmText;

    /// <summary>
    /// Pending choice, written by SelectedOption and read only when the player confirms.
    /// </summary>
    int idEffectSelected;
    float quantidadeEfeitoSelected;
    
    
    [Header("Option1")]
    public int idEffect1;
    public TMP_Text nomeOption1;
    public Image imageOption1;
    public TMP_Text descOption1;
    public float quantidadeEfeito1;
    
    [Header("Option2")]
    public int idEffect2;
    public TMP_Text nomeOption2;
    public Image imageOption2;
    public TMP_Text descOption2;
    public float quantidadeEfeito2;
    [Header("Option3")]
    public int idEffect3;
    public TMP_Text nomeOption3;
    public Image imageOption3;
    public TMP_Text descOption3;
    public float quantidadeEfeito3;
    [Header("Option4")]
    public int idEffect4;
    public TMP_Text nomeOption4;
    public Image imageOption4;
    public TMP_Text descOption4;
    public float quantidadeEfeito4;
    [Header("Sprites")]
    public Sprite Vida;
    public Sprite Pontos;
    public Sprite Forca;
    public Sprite CurarVida;
    public Sprite Armadura;
    void Start()
    {
        idEffect1 = 0;
        idEffect2 = 0;
        idEffect3 = 0;
        idEffect4 = 0;
        idEffectSelected = 0;
        quantidadeEfeitoSelected = 0;
        ghost = GameObject.Find("CenaryController").GetComponent<GhostAndBatGenerator>();
    }

    void Update()
    {
        //Mecânica de habilitar o tutorial
        if (waveSpawner.currWave == 1)
        {
            Tutorial.SetActive(true);
        } else
        {
            Tutorial.SetActive(false);
        }

        //Upgrade do Player
        if (waveSpawner.refreshWave == true)
        {
            UpgradePlayer();
            waveSpawner.refreshWave = false;
        }

        refreshText.text = "Atualizar (" + refreshTimes.ToString() + ")";
    }

    public void UpgradePlayer()
    {
        // Freezes scaled time while the player chooses; it is set back to 1 only in
        // ConfirmarChoseOption.
        Time.timeScale = 0;
        TelaPlayer.SetActive(false);
        UpgradeTela.SetActive(true);
        ConfirmarTela.SetActive(false);
        refreshTimes = 4;
        Refresh();
        
    }
    
    public void Refresh()
    {
        // Once the count reaches 0 a reroll does nothing and the current four options stay.
        if (refreshTimes > 0)
        {
            //Atualizar as variaveis
      
            idEffect1 = Random.Range(1, 6);
            idEffect2 = Random.Range(1, 6);
            idEffect3 = Random.Range(1, 6);
            idEffect4 = Random.Range(1, 6);

            quantidadeEfeito1 = RandomUpgrade(idEffect1, nomeOption1, imageOption1, descOption1);
            quantidadeEfeito2 = RandomUpgrade(idEffect2, nomeOption2, imageOption2, descOption2);
            quantidadeEfeito3 = RandomUpgrade(idEffect3, nomeOption3, imageOption3, descOption3);
            quantidadeEfeito4 = RandomUpgrade(idEffect4, nomeOption4, imageOption4, descOption4);

            refreshTimes--;
        }
        
        
    }

    /// <summary>
    /// Draws the amount for the given effect id, writes the slot's name, sprite and description,
    /// and returns the amount; an id outside 1 to 5 changes no UI and returns 0. Because the bound
    /// is exclusive, life and strength get 10 to 49, points 5 to 14 and healing 50 to 69 percent,
    /// while armour gets 80 to 120.
    /// </summary>
    public float RandomUpgrade(int idEffect, TMP_Text nomeOption, Image imageOption, TMP_Text descOption)
    {
        float quantidade = 0;


        if (idEffect == 1) //Vida
        {
            //10 até 50 %
            quantidade = Random.Range(10, 50);

            nomeOption.text = "+Vida";
            imageOption.sprite = Vida;
            // The bracket previews the absolute gain from the current total, e.g. 20% of a
            // totalLife of 150 shows 30.
            descOption.text = "Aumenta a vida do jogador em " + quantidade.ToString() + "% (" + (player.totalLife * (quantidade / 100)).ToString() + ")";
        }
        if (idEffect == 2) //Pontos
        {
            //5 até 15 %
            quantidade = Random.Range(5, 15);

            nomeOption.text = "Pontos";
            imageOption.sprite = Pontos;
            descOption.text = "Aumenta o multiplicador de pontos ganhos em " + quantidade.ToString() + "% (" + (player.multPontos * (quantidade / 100)).ToString() + ")";
        }
        if (idEffect == 3) //Força
        {
            //10 até 50 %
            quantidade = Random.Range(10, 50);

            nomeOption.text = "+Força";
            imageOption.sprite = Forca;
            descOption.text = "Aumenta a força do jogador em " + quantidade.ToString() + "% (" + (player.forcaAtaque * (quantidade / 100)).ToString() + ")";
        }
        if (idEffect == 4) //Curar vida
        {
            //50 até 70 %
            quantidade = Random.Range(50, 70);
            nomeOption.text = "Curar Vida";
            imageOption.sprite = CurarVida;
            descOption.text = "Restaura a vida em " + quantidade.ToString() + "% (" + (player.totalLife * (quantidade / 100)).ToString() + ")";
        }
        if (idEffect == 5) //Armadura
        {
            //80 até 120 pontos
            quantidade = Random.Range(80, 121);
            nomeOption.text = "Proteção";
            imageOption.sprite = Armadura;
            descOption.text = "Concede uma forte armadura capaz de absorver o dano que for causado (Acumulativo) ("+quantidade.ToString()+")";
        }

        return quantidade;
    }

    public void ChoseOption1()
    {
        
        SelectedOption(idEffect1, nomeOption1, quantidadeEfeito1);
    }
    public void ChoseOption2()
    {
        SelectedOption(idEffect2, nomeOption2, quantidadeEfeito2);
    }
    public void ChoseOption3()
    {
        SelectedOption(idEffect3, nomeOption3, quantidadeEfeito3);
    }
    public void ChoseOption4()
    {
        SelectedOption(idEffect4, nomeOption4, quantidadeEfeito4);
    }
    //Selecionando a opção
    public void SelectedOption(int idEffect, TMP_Text nomeOption, float quantidadeEfeito)
    {
        ConfirmarTela.SetActive(true);
        confirmText.text = nomeOption.text + " (" + quantidadeEfeito.ToString() + "%) ?";
        idEffectSelected = idEffect;
        quantidadeEfeitoSelected = quantidadeEfeito;
    }
    public void ConfirmarChoseOption()
    {
        // The effect is applied before the countdown starts; WaitForSeconds counts scaled time, so
        // restoring timeScale in this same call is what lets the countdown advance.
        ApliqueEfeito(idEffectSelected, quantidadeEfeitoSelected);
        StartCoroutine(Wait());
        Time.timeScale = 1;
    }
    /// <summary>
    /// Only hides the confirmation, leaving the upgrade screen open and time frozen.
    /// </summary>
    public void NegarChoseOption()
    {
        ConfirmarTela.SetActive(false);
    }

    //aplicar o efeito
    public void ApliqueEfeito(int idEffect, float quantidadeEfeito)
    {
        

        if (idEffect == 1) //Vida
        {
            // The maximum rises first, so the added life uses the new total: totalLife 100 at 20%
            // becomes 120, then Vida gains 24 and is capped at 120.
            player.totalLife = (player.totalLife) + (player.totalLife * (quantidadeEfeito / 100));
            player.Vida = (player.Vida) + ((player.totalLife)*(quantidadeEfeito/100));
            if (player.Vida > player.totalLife)
            {
                player.Vida = player.totalLife;
            }
        }
        if (idEffect == 2) //Pontos
        {
            player.multPontos = (player.multPontos) + (player.multPontos*(quantidadeEfeito/100));
        }
        if (idEffect == 3) //Força
        {
            player.forcaAtaque = (player.forcaAtaque) + (player.forcaAtaque*(quantidadeEfeito/100));
        }
        if (idEffect == 4) //Curar vida
        {
            // Heals by a percentage of the maximum, not of current life, capped at the maximum,
            // e.g. 60% of 200 adds 120 to Vida.
            player.Vida = (player.Vida) + ((player.totalLife) * (quantidadeEfeito / 100));
            if (player.Vida > player.totalLife)
            {
                player.Vida = player.totalLife;
            }
        }
        if (idEffect == 5) //Armadura
        {
            // Armour is a flat amount added to what is left, so repeated picks stack.
            player.protection = (player.protection) + (quantidadeEfeito);
        }
        player.audioS.clip = player.upgradeSound;
        player.audioS.Play();



    }

    /// <summary>
    /// Swaps back to the player screen and counts 3, 2, 1 at one second per step before resuming.
    /// </summary>
    public IEnumerator Wait()
    {
        UpgradeTela.SetActive(false);
        TelaPlayer.SetActive(true);
        WaitTela.SetActive(true);
        waitText.text = "3";
        waitText.color = new Color(0, 255, 0, 255);
        yield return new WaitForSeconds(1f);
        waitText.text = "2";
        waitText.color = new Color(255, 255, 0, 255);
        yield return new WaitForSeconds(1f);
        waitText.text = "1";
        waitText.color = new Color(255, 0, 0, 255);
        yield return new WaitForSeconds(1f);
        waitText.text = "0";
        WaitTela.SetActive(false);
        // The spawn flags are set and the next wave generated only after the last second of the
        // countdown.
        waveSpawner.nextWave = true;
        ghost.generateGhost = true;
        waveSpawner.GenerateWave();

    }


}
/// <summary>
/// Serializable so a prefab and its cost can be edited in the inspector.
/// </summary>
[System.Serializable]
public class Enemy
{
    public GameObject enemyPrefab;
    public int cost;
}
