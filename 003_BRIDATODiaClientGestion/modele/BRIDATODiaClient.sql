-- Lignes de référence de la base de gestion DiaClient, appliquées après le modèle BRIDATODiaClient.ini
-- Formes juridiques
INSERT IGNORE INTO FORME_JURIDIQUE (JUR_CODE, JUR_LIBELLE) VALUES
  ('EI', 'Entreprise individuelle'),
  ('EURL', 'Entreprise unipersonnelle à responsabilité limitée'),
  ('SARL', 'Société à responsabilité limitée'),
  ('SA', 'Société anonyme'),
  ('SAS', 'Société par actions simplifiée'),
  ('SASU', 'Société par actions simplifiée unipersonnelle'),
  ('SCI', 'Société civile immobilière'),
  ('SNC', 'Société en nom collectif'),
  ('ASSO', 'Association');

-- Nommage des documents de la GED : nom donné à la création, nom du fichier de sortie (nom et extension du type),
-- et le même nom pour un document de l'archive
DROP FUNCTION IF EXISTS AZGEDNOMMAGEDOCCREATION;
DROP FUNCTION IF EXISTS AZGEDNOMMAGEDOCSORTIE;
DROP FUNCTION IF EXISTS AZGEDNOMMAGEARCHIVE;
DELIMITER $$
CREATE FUNCTION AZGEDNOMMAGEDOCCREATION(daa BIGINT) RETURNS VARCHAR(255) READS SQL DATA
BEGIN
  RETURN (SELECT d.DOC_NOM FROM DOC_ARBO_ADR a JOIN DOCUMENT d ON d.DOC_ID = a.DOC_ID WHERE a.DAA_ID = daa);
END$$
CREATE FUNCTION AZGEDNOMMAGEDOCSORTIE(daa BIGINT) RETURNS VARCHAR(255) READS SQL DATA
BEGIN
  RETURN (SELECT IF(d.DOC_TYPE = '' OR d.DOC_NOM LIKE CONCAT('%.', d.DOC_TYPE), d.DOC_NOM, CONCAT(d.DOC_NOM, '.', d.DOC_TYPE))
          FROM DOC_ARBO_ADR a JOIN DOCUMENT d ON d.DOC_ID = a.DOC_ID WHERE a.DAA_ID = daa);
END$$
CREATE FUNCTION AZGEDNOMMAGEARCHIVE(daa BIGINT) RETURNS VARCHAR(255) READS SQL DATA
BEGIN
  RETURN (SELECT IF(d.DOC_TYPE = '' OR d.DOC_NOM LIKE CONCAT('%.', d.DOC_TYPE), d.DOC_NOM, CONCAT(d.DOC_NOM, '.', d.DOC_TYPE))
          FROM DOC_ARBO_ADR_ARCHIVE a JOIN DOCUMENT_ARCHIVE d ON d.DOC_ID = a.DOC_ID WHERE a.DAA_ID = daa);
END$$
DELIMITER ;
