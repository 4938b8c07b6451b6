-- The reader's database: the tables that FormMain reads and writes, and those of the ReaderUtils
-- stand-ins (agent_status, source). The given SQL writes "custom C ... c.topicID", so the server
-- must run with lower_case_table_names=1.

CREATE TABLE IF NOT EXISTS sr_users_hub (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  hub_name VARCHAR(100) NOT NULL
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS custom_topic (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(100) NOT NULL,
  broadcastName VARCHAR(100) NOT NULL,
  hubID INT NULL,
  FOREIGN KEY (hubID) REFERENCES sr_users_hub (ID) ON DELETE CASCADE
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS custom (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  topicID INT NOT NULL,
  datafeedChar VARCHAR(50) NULL,
  output TINYINT NOT NULL DEFAULT 1,
  sourceID INT NOT NULL DEFAULT 0,
  lastModified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  FOREIGN KEY (topicID) REFERENCES custom_topic (id) ON DELETE CASCADE
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS custom_tag (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  customID INT NOT NULL,
  `key` VARCHAR(100) NOT NULL,
  `value` TEXT NOT NULL,
  `type` VARCHAR(20) NOT NULL DEFAULT 'text',
  FOREIGN KEY (customID) REFERENCES custom (ID) ON DELETE CASCADE
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS agent_status (
  moduleName VARCHAR(100) NOT NULL PRIMARY KEY,
  ok TINYINT(1) NOT NULL,
  message VARCHAR(255) NOT NULL,
  `interval` INT NOT NULL,
  lastBeat DATETIME NOT NULL
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS source (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(100) NOT NULL,
  organisation VARCHAR(100) NOT NULL,
  type VARCHAR(50) NOT NULL,
  url VARCHAR(255) NOT NULL,
  description TEXT NULL,
  application VARCHAR(100) NOT NULL,
  UNIQUE (name, type)
) DEFAULT CHARSET=utf8mb4;
