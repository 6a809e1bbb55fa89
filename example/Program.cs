// Plays the host's part: loads the mod as BepInEx and Unity do, then runs one room a frame at a time.
using System.Reflection;
using BepInEx;
using Fisobs.Core;

// Single throws unless exactly one type in the assembly carries BepInPlugin, so that type is taken
// as the mod's entry point.
Type main = Assembly.Load("MassiveMace").GetTypes().Single(t => t.GetCustomAttribute<BepInPlugin>() != null);
main.GetMethod("OnEnable")!.Invoke(Activator.CreateInstance(main), null);
// This runs after OnEnable so that any PostModsInit hook it added takes part; the tests show that
// this step loads the mace atlas.
new RainWorld().PostModsInit();

var room = new Room();
// Content.Load reads the default save string as spawner 0, number 1, type MassiveMace, room 0,
// tile (3, 4) and empty custom data; room 0 is the only room given here.
var item = Content.Load(new() { rooms = [new() { realizedRoom = room }] }, args.FirstOrDefault() ?? "0|1|MassiveMace|0|3|4|");
item.RealizeInRoom();
PhysicalObject mace = item.realizedObject;
BodyChunk handle = mace.bodyChunks[0], head = mace.bodyChunks[1];
Console.WriteLine($"loaded {item}: handle {handle.pos}, head {head.pos}");

Player player = new(null);
Creature creature = new(null);
(player.bodyChunks, creature.bodyChunks) = ([new(player, 0, handle.pos, 10, 0.7f)], [new(creature, 0, head.pos + new UnityEngine.Vector2(60, 0), 10, 0.7f)]);
creature.PlaceInRoom(room);
mace.grabbedBy.Add(new() { grabber = player });
player.input[0] = new() { thrw = true, x = 1 };
mace.Update(true);
Console.WriteLine($"swing: head vel {head.vel}, handle vel {handle.vel}, player vel {player.mainBodyChunk.vel}");

(player.input[0], head.vel, head.ContactPoint) = (default, new(12, 0), new(1, 0));
mace.Update(true);
Console.WriteLine($"wall slam: shake {room.screenShakes[0]}, sound {room.soundsPlayed[0]}, head vel {head.vel}");

(head.vel, head.ContactPoint) = (new(12, 0), default);
mace.Update(true);
Console.WriteLine($"hit: damage {creature.damage}, stun {creature.stun}, sound {room.soundsPlayed[1]}, head vel {head.vel}");

var camera = new RoomCamera(room);
var drawable = (IDrawable)mace;
var leaser = new RoomCamera.SpriteLeaser(drawable, camera);
drawable.DrawSprites(leaser, camera, 1, default);
foreach (FSprite s in leaser.sprites) Console.WriteLine($"sprite at ({s.x}, {s.y}), rotation {s.rotation}");

// Starting from throwable and one-handed shows what the mace's rules change.
var (rules, throwable, grabability) = (Content.Registered["MassiveMace"].Properties(mace), true, Player.ObjectGrabability.OneHand);
rules.Throwable(player, ref throwable);
rules.Grabability(player, ref grabability);
Console.WriteLine($"rules: {grabability}, throwable {throwable}");
