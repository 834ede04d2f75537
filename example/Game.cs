// Does the Unity player's part: builds the scenes, plays a line a frame, prints the scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Builds laser and enemy templates and a menu, gives each loaded scene music and, for "Game", a
// player with a weapon and an enemy spawner, then loads the menu. Each input line is either sent
// to the menu as a button message or used as the held keys for one frame, and then every scene
// object's position is printed.
GameObject Body(string name)
{
	var body = new GameObject(name);
	body.AddComponent<Rigidbody2D>();
	body.AddComponent<Collider2D>();
	return body;
}

var laser = Body("Laser");
laser.AddComponent<Laser>().rb = laser.GetComponent<Rigidbody2D>();
var enemy = Body("Enemy");
enemy.AddComponent<Enemy>().changeDirection = true;
var menu = new GameObject("Menu").AddComponent<MainMenu>();
menu.newGameScene = "Game";
menu.credits = "Credits";
menu.Back = "Menu";
SceneManager.sceneLoaded = scene =>
{
	new GameObject("Music").AddComponent<BGMusic>();
	if (scene == "Game")
	{
		var player = Body("Player");
		player.transform.localPosition = new(-6f, 0f);
		player.AddComponent<PlayerControl>().rb = player.GetComponent<Rigidbody2D>();
		var weapon = player.AddComponent<Weapon>();
		weapon.laserPrefab = laser;
		weapon.firePoint = new Transform { parent = player.transform, localPosition = new(1.5f, 0f) };
		new GameObject("Spawner").AddComponent<EnemySpawnerScript>().enemy = enemy;
	}
};
// Loading drops objects not marked kept from the scene list, so unless their components mark them,
// laser, enemy and menu get no frames and serve only as templates and a message target.
SceneManager.LoadScene("Menu");
// The first pass uses the empty start value, so one frame runs with no keys before any input is
// read; end of input ends the loop.
for (var line = ""; line != null; line = Console.ReadLine())
{
	if (new[] { "NewGame", "Credits", "ButtonBack", "QuitGame" }.Contains(line))
	{
		menu.SendMessage(line);
	}
	else
	{
		Input.keys = line;
		GameObject.Frame();
	}
	Console.WriteLine(string.Join(" ", GameObject.scene.Select(g => g.name + g.transform.position)));
}
