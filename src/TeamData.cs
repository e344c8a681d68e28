/*
 * Builds a test battle. If no player team exists, it creates one from the first PlayerParam; it
 * then gives that player six random actions and fills a new enemy team with random monsters until
 * their Size values add up to exactly 5.
 */
using UnityEngine;

public class TeamData : ScriptableObject{
  [System.NonSerialized]
  public Team players;
  [System.NonSerialized]
  public Team enemies;
  static readonly System.Random random = new System.Random();

  public void test(){
    if(players == null){
      Debug.Log("TestPlayer");
      players = new Team();
      var player = new Player(PlayerData._List[0]);
      players.addMember(player);
    }
    // When players already exists, six more actions are added to its first member on every call.
    for(int i = 0; i < 6; i++){
      players.allMember[0].skills.addAction(getRandomAction());
    }
    enemies = new Team();
    var enemySize = 0;
    // A monster that would push the total past 5 is dropped and another is drawn. Example: sizes 2
    // and 2 are accepted, a 3 is rejected, and a 1 ends the loop.
    while(enemySize != 5){
      var monster = createTestEnemy();
      if(enemySize + monster.status.Size <= 5){
        enemies.addMember(monster);
        enemySize += monster.status.Size;
      }
    }
  }

  Action getRandomAction(){
    ActionData a;
    // Attack and magic have an even chance; an asset without randomSelect is rejected and the
    // whole draw repeats recursively.
    var mode = random.Next(100) < 50 ? 0 : 1;
    if(mode == 0){
      a = AttackList.getRandomData();
    }else{
      a = MagicList.getRandomData();  
    }
    if(!a.randomSelect){
      return getRandomAction();  
    }
    return a.getInstance();
  }

  Enemy createTestEnemy(){
    return MonsterData.getRandomEnemy();
  }
}
