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
