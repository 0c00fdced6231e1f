/*
 * Builds NPCProfession objects paired with their icons. The constructor fills a
 * profession-to-sprite map once, and both public methods read from that map. Icons are loaded from
 * the Resources folder Sprites/UI/Icons and matched by the exact name IP_ followed by the enum
 * value's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCProfessionFactory
{
    private Dictionary<NPCProfessionName, Sprite> professionIconsLib;

    public NPCProfessionFactory()
    {
        CreateProfessionSpriteLib();
    }

    /// <summary>
    /// Inits visual assets
    /// </summary>
    private void CreateProfessionSpriteLib()
    {
        professionIconsLib = new Dictionary<NPCProfessionName, Sprite>();

        foreach (NPCProfessionName profession in Enum.GetValues(typeof(NPCProfessionName)))
        {
            Sprite[] icons = Resources.LoadAll<Sprite>("Sprites/UI/Icons");
            string fileName = "IP_" + profession.ToString();

            Sprite icon = null;
            foreach (Sprite sprite in icons)
            {
                if (sprite.name == fileName)
                {
                    icon = sprite;
                    break;
                }
            }

            // A profession with no matching sprite is logged and left out of the map, so
            // CreateNPCProfession or GetProfessionIcon for it throws KeyNotFoundException.
            if (icon == null)
            {
                Debug.LogError("Sprite for resource " + fileName + " is missing");
            }
            else
            {
                professionIconsLib.Add(profession, icon);
            }
        }
    }

    public NPCProfession CreateNPCProfession(NPCProfessionName name, int lvl = 0)
    {
        return new NPCProfession(name, professionIconsLib[name], lvl);
    }

    public Sprite GetProfessionIcon(NPCProfessionName name)
    {
        return professionIconsLib[name];
    }
}
